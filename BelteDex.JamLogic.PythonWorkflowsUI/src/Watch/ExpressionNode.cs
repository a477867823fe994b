/*
 * Turns any runtime value into a watch-tree node: the constructor picks a display string and, for
 * arrays, lists and other objects, attaches a child sequence built by the static helpers. Object
 * children come from reflection over the members the value's type declares itself, grouped into
 * base class, non-public, static and list nodes ahead of the public instance members. Most of
 * these sequences are iterators, so member values are read only when a sequence is enumerated, and
 * each nested value becomes another ExpressionNode, letting the tree grow one level per expansion.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BelteDex.JamLogic.PythonWorkflowsUI.Watch
{
    public sealed class ExpressionNode : TreeNode
    {
        /// <summary>
        /// The name is set first so that even a null value gets a labelled node; asDec picks
        /// decimal or hexadecimal text for integer values.
        /// </summary>
        public ExpressionNode(TreeNode parent, string name, object instance, bool asDec)
            : base(parent)
        {
            Name = name;
            if (instance == null)
            {
                // A null value has no runtime type, so Type stays unset and ChildNodes stays null,
                // which leaves the node without an expander.
                Text = "null";
                return;
            }
            Type type = instance.GetType();
            bool isPrimitive = type.IsPrimitive;
            // The short type name is stored, such as "Int32" rather than "System.Int32".
            Type = type.Name;

            // Primitives and strings get no children; everything else is split into arrays,
            // generic lists and other objects.
            if (!isPrimitive && type.FullName != typeof(string).FullName)
            {
                if (type.IsArray)
                {
                    System.Collections.IList list = instance as System.Collections.IList;
                    if (list != null && list.Count > 0)
                    {
                        ChildNodes = LazyGetChildNodesOfArray(this, instance);
                    }
                }
                else if (type.IsClass || type.IsValueType)
                {
                    System.Collections.IList list = instance as System.Collections.IList;
                    // Only generic lists get the flat item view; a non-generic list such as an
                    // ArrayList takes the object path, which adds a ListNode beside its members.
                    if (type.IsGenericType && list != null)
                    {
                        if (list.Count > 0)
                        {
                            ChildNodes = LazyGetItemsOfIList(this, instance);
                        }
                    }
                    else
                    {
                        ChildNodes = LazyGetChildNodesOfObject(this, instance, type);
                    }
                }
            }

            string textValue;
            // The eight integral types format through FormatInteger; char is not one of them and
            // is shown quoted like a string.
            if (IsInteger(type))
            {
                textValue = FormatInteger(GetPrimitiveValue(instance, type), asDec);
            }
            else if (type.FullName == typeof(string).FullName || type.FullName == typeof(char).FullName)
            {
                try
                {
                    // Control characters and double quotes become escape sequences, so a value of
                    // a, newline, b is shown as "a\nb" on one line.
                    textValue = "\"" + Escape(instance.ToString()) + "\"";
                }
                catch (Exception ex)
                {
                    textValue = ex.Message;
                }
            }
            else if (type.IsClass || type.IsValueType)
            {
                try
                {
                    textValue = instance.ToString();
                }
                catch (Exception ex)
                {
                    textValue = ex.Message;
                }
            }
            else
            {
                textValue = AsString(instance, type);
            }

            // Long text is cut to 256 characters plus "...", so a 300-character ToString result
            // shows as 259 characters.
            Text = textValue.Length > 256 ? (textValue.Substring(0, 256) + "...") : textValue;
        }

        public static IEnumerable<TreeNode> LazyGetChildNodesOfArray(TreeNode parent, object instance)
        {
            // A zero-length array yields one placeholder child labelled "(empty)" that has no
            // children of its own.
            if (GetTotalElementCount(instance) == 0)
            {
                // (empty)
                var child = new TreeNode(null, "(empty)", null, null, parent, _ => null);
                return new[] { child };
            }

            return new ArrayRangeNode(parent, instance).ChildNodes;
        }

        public static IEnumerable<TreeNode> LazyGetItemsOfIList(TreeNode parent, object instance)
        {
            System.Collections.IList list = instance as System.Collections.IList;
            // Because this method is an iterator, Count is read and the item nodes are built only
            // when the caller enumerates, and again on every enumeration.
            int count = 0;
            Exception error = null;
            try
            {
                count = list.Count;
            }
            catch (Exception ex)
            {
                // A failing Count is captured so that one "(error)" node carrying the exception
                // message is shown instead of the exception escaping the tree.
                error = ex;
            }

            if (error != null)
            {
                yield return new TreeNode(null, "(error)", error.Message, null, null, _ => null);
            }
            else if (count == 0)
            {
                yield return new TreeNode(null, "(empty)", null, null, null, _ => null);
            }
            else
            {
                int i = 0;
                foreach (var node in list)
                {
                    // Items are labelled by position, "[0]", "[1]" and so on, and always use
                    // decimal formatting.
                    yield return new ExpressionNode(parent, "[" + i++ + "]", node, true);
                }
            }
        }

        public static IEnumerable<TreeNode> LazyGetChildNodesOfObject(TreeNode current, object instance, Type shownType)
        {
            // DeclaredOnly limits each group to members this type declares itself; inherited
            // members are reached through the "base class" node instead.
            var publicStatic = shownType.GetMembers(
                BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly);

            var publicInstance = shownType.GetMembers(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);

            var nonPublicStatic = shownType.GetMembers(
                BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

            var nonPublicInstance = shownType.GetMembers(
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

            {
                Type baseType = shownType.BaseType;
                if (baseType != null)
                {
                    // The base class node shows the base type's name and full name, and on
                    // creation lists the base type's declared members read from this same
                    // instance; at System.Object its factory returns null, so the chain ends
                    // without an expander.
                    yield return new TreeNode(null, "base class", baseType.Name, baseType.FullName, current, newNode =>
                                                           {
                                                               if (baseType.FullName != "System.Object")
                                                                   return LazyGetChildNodesOfObject(newNode, instance, baseType);
                                                               return null;
                                                           });
                }
            }

            if (nonPublicInstance.Length != 0)
            {
                // LazyGetMembersOfObject builds its list at once, so these non-public values are
                // read when this node is yielded, not when it is expanded.
                yield return new TreeNode(null, "non-public members", string.Empty, string.Empty, current, newNode => LazyGetMembersOfObject(newNode, instance, nonPublicInstance));
            }

            if (publicStatic.Length + nonPublicStatic.Length != 0)
            {
                // Public static members are listed directly; when there are non-public statics, a
                // nested node for them is placed first.
                yield return new TreeNode(null, "static members", string.Empty, string.Empty, current, parent =>
                                                       {
                                                           var enumerable = LazyGetMembersOfObject(parent, instance,
                                                                                                   publicStatic);
                                                           if (nonPublicStatic.Length != 0)
                                                           {
                                                               enumerable = PrependNode(new TreeNode(null, "non public static members", string.Empty, string.Empty, parent, newNode => LazyGetMembersOfObject(newNode, instance, nonPublicStatic)), enumerable);
                                                           }
                                                           return enumerable;
                                                       });
            }

            // A list gets an extra ListNode in addition to its reflected members.
            if (instance is System.Collections.IList list)
            {
                yield return new ListNode(current, list);
            }

            {
                foreach (var v in LazyGetMembersOfObject(current, instance, publicInstance))
                {
                    yield return v;
                }
            }
        }

        /// <summary>
        /// Yields the given node followed by every element of rest; a null rest yields only the
        /// node.
        /// </summary>
        public static IEnumerable<TreeNode> PrependNode(TreeNode node, IEnumerable<TreeNode> rest)
        {
            yield return node;
            if (rest != null)
            {
                foreach (var v in rest)
                {
                    yield return v;
                }
            }
        }

        /// <summary>
        /// Reads every member eagerly and wraps each non-null value; members whose value is null,
        /// methods and indexers never appear.
        /// </summary>
        public static IEnumerable<TreeNode> LazyGetMembersOfObject(TreeNode parent, object instance, MemberInfo[] members)
        {
            List<TreeNode> results = new List<TreeNode>();
            foreach (var memberInfo in members)
            {
                var member = GetMember(instance, memberInfo);
                if (member != null)
                {
                    var expressionNode = new ExpressionNode(parent, memberInfo.Name, member, true);
                    results.Add(expressionNode);
                }
            }
            // Sorting uses TreeNode.CompareTo, an ordinal comparison of Name, so "Zeta" sorts
            // before "alpha".
            results.Sort();
            return results;
        }

        /// <summary>
        /// Fields and parameterless properties return their value; methods, indexers and other
        /// member kinds return null, and any exception thrown while reading also yields null, which
        /// hides that member.
        /// </summary>
        public static object GetMember(object instance, MemberInfo memberInfo)
        {
            try
            {
                var fieldInfo = memberInfo as FieldInfo;
                if (fieldInfo != null)
                {
                    return fieldInfo.GetValue(instance);
                }
                if (memberInfo is MethodInfo)
                {
                    return null;
                }
                var propertyInfo = memberInfo as PropertyInfo;
                if (propertyInfo != null && propertyInfo.GetIndexParameters().Length == 0)
                {
                    return propertyInfo.GetValue(instance, new object[0]);
                }

            }
            catch (Exception)
            {
            }
            return null;
        }

        public static int GetTotalElementCount(object instance)
        {
            // The cast throws when the value is not an array, so this suits only the array path in
            // the constructor.
            Array array = (Array)instance;
            return array.Length;
        }

        // return type name + ToString.
        private string AsString(object instance, Type type, int maxLength = int.MaxValue)
        {
            if (GetPrimitiveType(Type) != null || type.FullName == typeof(string).FullName)
            {
                string val = GetPrimitiveValue(instance, type).ToString();
                if (val.Length > maxLength)
                    val = val.Substring(0, Math.Max(0, maxLength - 3)) + "...";
                return val;
            }
            else
            {
                // Non-primitive values show their full type name in braces, cut to fit maxLength:
                // with maxLength 10, "System.Collections.ArrayList" becomes "{Syste...}", ten
                // characters.
                var full_type_name = type.FullName;
                if (full_type_name != null && full_type_name.Length > maxLength)
                {
                    return "{" + full_type_name.Substring(0, Math.Max(0, maxLength - 5)) + "...}";
                }
                else
                {
                    return "{" + full_type_name + "}";
                }
            }
        }

        /// <summary>
        /// Matches by full name, so bool, char and floating-point types return false.
        /// </summary>
        public bool IsInteger(Type t)
        {
            switch (t.FullName)
            {
                case "System.SByte": 
                case "System.Int16": 
                case "System.Int32": 
                case "System.Int64": 
                case "System.Byte": 
                case "System.UInt16": 
                case "System.UInt32": 
                case "System.UInt64": 
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null for any name not listed, including System.String and System.Decimal.
        /// </summary>
        static Type GetPrimitiveType(string fullname)
        {
            switch (fullname)
            {
                case "System.Boolean":
                    return typeof(bool);
                case "System.Char":
                    return typeof(char);
                case "System.SByte":
                    return typeof(sbyte);
                case "System.Byte":
                    return typeof(byte);
                case "System.Int16":
                    return typeof(short);
                case "System.UInt16":
                    return typeof(ushort);
                case "System.Int32":
                    return typeof(int);
                case "System.UInt32":
                    return typeof(uint);
                case "System.Int64":
                    return typeof(long);
                case "System.UInt64":
                    return typeof(ulong);
                case "System.Single":
                    return typeof(float);
                case "System.Double":
                    return typeof(double);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns null when the value is null, when its type is neither string nor listed in
        /// GetPrimitiveType, or when Convert.ChangeType throws.
        /// </summary>
        static object GetPrimitiveValue(object instance, Type type)
        {
            object val = null;
            if (instance == null)
                return null;
            if (type.FullName == typeof(string).FullName)
            {
                val = instance.ToString();
            }
            else
            {
                Type prim_type = GetPrimitiveType(type.FullName);
                if (prim_type == null)
                    return null;

                try
                {
                    val = Convert.ChangeType(instance, prim_type);
                }
                catch
                {
                }
            }
            return val;
        }

        /// <summary>
        /// Each escape is a separate Replace pass over the string.
        /// </summary>
        static string Escape(string source)
        {
            return source.Replace("\n", "\\n")
                                .Replace("\t", "\\t")
                                .Replace("\r", "\\r")
                                .Replace("\0", "\\0")
                                .Replace("\b", "\\b")
                                .Replace("\a", "\\a")
                                .Replace("\f", "\\f")
                                .Replace("\v", "\\v")
                                .Replace("\"", "\\\"");
        }

        /// <summary>
        /// Hex output grows its digit width 1, 2, 4, 8, 16 until the text fits exactly, so it is
        /// padded to a power of two: 255 gives "0xFF" at width 2, while 256 prints "100" at width 1
        /// and 2 and stops at width 4 with "0x0100".
        /// </summary>
        string FormatInteger(object i, bool asDec)
        {
            if (asDec)
                return i.ToString();

            string s;
            int len = 1;
            for (; ;)
            {
                s = string.Format("{0:X" + len.ToString() + "}", i);
                if (s.Length == len)
                    break;
                len *= 2; /* avoid exception in x=FormatElementValue((double)0, true); */
            }
            return "0x" + s;
        }

        /// <summary>
        /// Returns true for magnitudes of 65536 or more; below that it counts bit_count, the
        /// position of the highest set bit plus one, and one_runs, the number of blocks of
        /// consecutive 1 bits, and requires at least 7 bits and no more runs than bytes used.
        /// Negative signed values are negated first, so -1 is checked as 1. For example 255 has 8
        /// bits and one run, so true; 100 is 1100100 with 7 bits and two runs against a limit of 1,
        /// so false; 0 gives false.
        /// </summary>
        bool ShowAsHex(object i)
        {
            ulong val;
            if (i is sbyte || i is short || i is int || i is long)
            {
                val = (ulong)Convert.ToInt64(i);
                if (val > Int64.MaxValue)
                    val = ~val + 1;
            }
            else
            {
                val = Convert.ToUInt64(i);
            }
            if (val >= 65536) //65536
                return true;

            int bit_count = 0;
            int one_runs = 0;
            while (val != 0)
            {
                while ((val & 1) == 0)
                {
                    val >>= 1;
                    ++bit_count;
                }
                while ((val & 1) == 1)
                {
                    val >>= 1;
                    ++bit_count;
                }
                ++one_runs;
            }
            return bit_count >= 7 && !(one_runs > (bit_count + 7) / 8);
        }
    }
}
