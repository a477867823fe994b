/*
 * Builds a chain of view models for picking a property path through a type's members and formats
 * it as a dotted string. Each model lists the public instance properties declared on a type and
 * its subclasses in that type's assembly. Selecting one creates a child model for the property's
 * type, or for the element type when the property is an array or a single-argument generic
 * enumerable. CreateString walks the chain from this model down until it reaches a level with no
 * selection.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using ReactiveUI;
using BelteDex.Utilities;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class PropertyListModel : ReactiveObject
    {
        #region fields of the class
        private List<Pair<string, Type>> _containerPropertyList;
        private Pair<string, Type> _selectedContainerProperty;
        private PropertyListModel _child;
        private bool _isArray;
        private int _arrayIndex;

        #endregion

        public PropertyListModel(Type type)
        {
            // Properties from different classes that share a name collapse to the first one found,
            // so only that property's type is kept. DeclaredOnly leaves out properties inherited
            // from base classes above the given type.
            ContainerPropertyList = Assembly.GetAssembly(type).GetTypes()
                .Where(t => t.IsSubclassOf(type) || t == type)
                .SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance))
                .GroupBy(t => t.Name).Select(t => t.First())
                .OrderBy(t => t.Name)
                .Select(p => new Pair<string, Type>(p.Name, p.PropertyType))
                .ToList();
            // A new selection replaces Child, which discards any deeper selections. A child does
            // not build a model of its own until something is selected in it, so construction
            // stays one level deep.
            this.WhenAnyValue(t => t.SelectedContainerProperty).SubscribeEx(t =>
            {
                if (t == null)
                {
                    Child = null;
                    IsArray = false;
                }
                else if (t.Second.IsArray && t.Second.GetElementType() != null)
                {
                    IsArray = true;
                    Child = new PropertyListModel(t.Second.GetElementType());
                }
                else if (typeof(IEnumerable).IsAssignableFrom(t.Second) && t.Second.GetGenericArguments().Count() == 1 && t.Second.GetGenericArguments().SingleOrDefault() != null)
                {
                    IsArray = true;
                    Child = new PropertyListModel(t.Second.GetGenericArguments().Single());
                }
                else
                {
                    IsArray = false;
                    Child = new PropertyListModel(t.Second);
                }
            });
        }
        public string CreateString()
        {
            StringBuilder builder = new StringBuilder();
            CreateStringRecursive(builder);
            return builder.ToString();    
        }

        /// <summary>
        /// For example, selecting Orders as an array with ArrayIndex 2, then Id in the child, gives
        /// "Orders[2].Id". The dot is added only when the child has a selection, so the string
        /// never ends in a dot.
        /// </summary>
        private void CreateStringRecursive(StringBuilder str)
        {
            if (SelectedContainerProperty == null)
                return;
            str.Append(SelectedContainerProperty.First);
            if (IsArray)
                str.Append("[" + ArrayIndex + "]");
            if (Child == null || Child.SelectedContainerProperty == null)
                return;
            str.Append(".");
            Child.CreateStringRecursive(str);
        }

        #region properties of the class

        public List<Pair<string, Type>> ContainerPropertyList { get { return _containerPropertyList; }
                                                                set { this.RaiseAndSetIfChanged(ref _containerPropertyList, value); }
        }
        public Pair<string, Type> SelectedContainerProperty { get { return _selectedContainerProperty; }
                                                              set { this.RaiseAndSetIfChanged(ref _selectedContainerProperty, value); }
        }
        public PropertyListModel Child                      { get { return _child; }
                                                              set { this.RaiseAndSetIfChanged(ref _child, value); }
        }
        public bool IsArray                                 { get { return _isArray; }
                                                              set { this.RaiseAndSetIfChanged(ref _isArray, value); }
        }
        /// <summary>
        /// ArrayIndex is not checked against any bounds and keeps its value when the selection
        /// changes.
        /// </summary>
        public int ArrayIndex                               { get { return _arrayIndex; }
                                                              set { this.RaiseAndSetIfChanged(ref _arrayIndex, value); }
        }
        #endregion
    }
}
