/*
 * Static WPF helpers that walk up the visual or content tree to an ancestor of a given type, read
 * the selection of list-like controls, and select an item in a TreeView. TreeView selection works
 * either among containers that already exist or by expanding nodes and pumping the dispatcher so
 * that child containers get generated. The class also checks whether a dependency property still
 * has its default value and positions windows. The window methods use FindScreen to pick a Windows
 * Forms Screen and lay windows out inside it: centered, in columns, in rows, in a grid, or
 * cascaded. The tiling and cascading methods add the current window to the caller's list when it
 * is missing, so that list is changed in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using Screen = System.Windows.Forms.Screen;
using SystemInformation = System.Windows.Forms.SystemInformation;

namespace BelteDex.Controls
{

   public static class UIHelper
   {
      /// <summary>
      /// Tries to locate a given item within the visual tree,
      /// starting with the parent of the passed-in source object.
      /// </summary>
      /// <typeparam name="T">The type to find.</typeparam>
      /// <param name="child">The source object.</param>
      /// <returns>The desired object, or null if not found.</returns>
      public static T TryFindParent<T>(this DependencyObject child)
          where T : DependencyObject
      {
         // A null child yields null instead of throwing. Each call climbs one level, so recursion
         // depth equals the distance to the match or to the root.
         if (child == null) return null;
         //get parent item
         DependencyObject parentObject = GetParentObject(child);

         //we've reached the end of the tree
         if (parentObject == null) return null;

         //check if the parent matches the type we're looking for
         T parent = parentObject as T;
         // Only ancestors are tested, starting at the parent, so the child itself is never
         // returned even when it is a T.
         if (parent != null)
            return parent;
         else
            return TryFindParent<T>(parentObject);
      }

      /// <summary>
      /// This method is an alternative to WPF's
      /// <see cref="VisualTreeHelper.GetParent"/> method, which also
      /// supports content elements. Use this method to retrieve the parent of an element.
      /// </summary>
      /// <param name="child">A direct or indirect child
      /// of the parent to be returned.</param>
      /// <returns>The first parent item that is found.</returns>
      public static DependencyObject GetParentObject(DependencyObject child)
      {
         if (child == null) return null;

         // Content elements such as flow-document text are not visuals, and
         // VisualTreeHelper.GetParent works only for Visual and Visual3D objects, so they need
         // their own lookup.
         ContentElement contentElement = child as ContentElement;

         if (contentElement != null)
         {
            DependencyObject parent = ContentOperations.GetParent(contentElement);
            if (parent != null) return parent;

            // When there is no content parent, fall back to the logical parent, which only
            // FrameworkContentElement exposes; other content elements give null here.
            FrameworkContentElement fce = contentElement as FrameworkContentElement;
            return fce?.Parent;
         }

         return VisualTreeHelper.GetParent(child);
      }

      /// <summary>
      /// Checks run from most to least specific: ListBox and MultiSelector both derive from
      /// Selector, so the plain Selector branch must come last. OfType drops items that are not T.
      /// Any unrecognized source, or an empty selection, gives a new empty list.
      /// </summary>
      public static IList<T> GetSelection<T>(object source)
      {
         if (source is ListBox)
         {
            return (source as ListBox).SelectedItems.OfType<T>().ToList();
         }
         else if (source is MultiSelector)
         {
            return (source as MultiSelector).SelectedItems.OfType<T>().ToList();
         }
         else if (source is Selector)
         {
            Selector selector = source as Selector;
            // A single-selection Selector contributes at most one item, and only when that item is
            // a T.
            if (selector.SelectedItem != null && selector.SelectedItem is T)
               return new List<T>() { (T)selector.SelectedItem };
         }

         return new List<T>();
      }

      /// <summary>
      /// A version of tree item selection that will not attempt to expand
      /// nodes. If all nodes below the current item have been expanded, it will select
      /// the node that matches.
      /// </summary>
      /// <param name="itemToSelect">Item to select. WILL NOT EXPAND ANY note</param>
      public static bool TreeViewSelectNoExpandAndBringIntoView(TreeView treeView, object itemToSelect)
      {
         if (treeView == null || itemToSelect == null)
            return false;

         return TreeViewSelectNoExpandAndBringIntoViewRecursive(treeView, treeView.Items, itemToSelect);
      }

      public static bool TreeViewSelectNoExpandAndBringIntoViewRecursive(TreeView treeView, ItemCollection items, object itemToSelect)
      {
         return TreeViewSelectNoExpandAndBringIntoViewRecursive(treeView, treeView, items, itemToSelect);
      }

      private static bool TreeViewSelectNoExpandAndBringIntoViewRecursive(TreeView treeView, ItemsControl owner, ItemCollection items, object itemToSelect)
      {
         // Searches only containers that already exist. ContainerFromItem gives null for an item
         // whose container has not been generated, and that ends the search at this level with
         // false, so later siblings are not examined.
         foreach (var item in items)
         {
            var tvItem = owner.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (tvItem == null)
               return false;

            // Both operands are typed object, so this is reference equality: an equal but distinct
            // data item does not match.
            if (item == itemToSelect)
            {
               tvItem.IsSelected = true;
               tvItem.BringIntoView();
               return true;
            }

            // Only already expanded nodes are descended into, which is what keeps this search from
            // expanding anything.
            if (tvItem.IsExpanded)
            {
               if (tvItem.Items.Count > 0)
               {
                  bool result = TreeViewSelectNoExpandAndBringIntoViewRecursive(treeView, tvItem, tvItem.Items, itemToSelect);
                  if (result)
                     return true;
               }
            }
         }

         return false;
      }

      /// <summary>
      /// Selects a TreeViewItem for a given data item. Expands the tree to display the
      /// tree node if it's not already visible.
      /// </summary>
      public static bool TreeViewSelect(TreeView treeView, object itemToSelect)
      {
         return TreeViewSelect(treeView, treeView, itemToSelect);
      }

      private static bool TreeViewSelect(TreeView treeView, ItemsControl parentControl, object itemToSelect)
      {
         // Every recursion level first reruns the no-expand search from the root. After an
         // expansion has produced new containers, this can find the item anywhere that is now
         // realized.
         if (TreeViewSelectNoExpandAndBringIntoView(treeView, itemToSelect))
            return true;

         if (parentControl == null || itemToSelect == null)
            return false;

         foreach (var item in parentControl.Items)
         {
            TreeViewItem tvItem = parentControl.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (tvItem == null)
               return false;

            if (item == itemToSelect)
            {
               tvItem.IsSelected = true;
               // Unlike the no-expand path, this focuses the item instead of calling
               // BringIntoView.
               tvItem.Focus();
               return true;
            }

            // Expand and recurse
            bool wasExpanded = tvItem.IsExpanded;
            tvItem.IsExpanded = true;
            treeView.UpdateLayout();
            WaitForPriority(DispatcherPriority.Background);

            if (TreeViewSelect(treeView, tvItem, itemToSelect))
               return true;

            // A node that was expanded only for the search is collapsed again when the item was
            // not under it, leaving the tree's expansion state as it was.
            if (!wasExpanded)
               tvItem.IsExpanded = false;
         }

         return false;
      }

      /// <summary>
      /// Runs a nested message loop until a callback queued at the given priority executes.
      /// Everything already queued at higher priority runs first. If the frame ends before the
      /// callback ran, the queued operation is aborted so it cannot fire later.
      /// </summary>
      private static void WaitForPriority(DispatcherPriority priority)
      {
         DispatcherFrame frame = new DispatcherFrame();
         DispatcherOperation dispatcherOperation = Dispatcher.CurrentDispatcher.BeginInvoke(priority, new DispatcherOperationCallback(ExitFrameOperation), frame);
         Dispatcher.PushFrame(frame);
         if (dispatcherOperation.Status != DispatcherOperationStatus.Completed)
         {
            dispatcherOperation.Abort();
         }
      }

      /// <summary>
      /// Setting Continue to false makes Dispatcher.PushFrame return.
      /// </summary>
      private static Object ExitFrameOperation(Object obj)
      {
         ((DispatcherFrame)obj).Continue = false;
         return null;
      }

      public static bool IsDefaultValue(DependencyObject d, DependencyProperty dp)
      {
         // True only when no local value, style, template, inheritance or other source has set the
         // base value. Animation and coercion are not considered because only the base value
         // source is read.
         return DependencyPropertyHelper.GetValueSource(d, dp).BaseValueSource == BaseValueSource.Default;
      }

      public static void CenterWindow(Window window)
      {
         CenterWindow(window, null);
      }

      /// <summary>
      /// With a bound, a window that overlaps its screen by at least bound units on each axis is
      /// left alone. For example, with bound 50 on a screen spanning 0–1920, Left 1900 fails Left
      /// &lt;= 1870, so the window is centered.
      /// </summary>
      public static void CenterWindow(Window window, int? bound)
      {
         Screen screen = FindScreen(window);

         if (bound != null)
         {
            if (window.Left <= screen.Bounds.Right - bound
                && window.Left + window.Width >= screen.Bounds.Left + bound
                && window.Top <= screen.Bounds.Bottom - bound
                && window.Top + window.Height >= screen.Bounds.Top + bound)
               return;
         }
         // Centering uses the full screen bounds, not the working area. For example, a 1920-wide
         // screen and an 800-wide window give Left = 560.
         window.Left = screen.Bounds.Left + (screen.Bounds.Width - window.Width) / 2;
         window.Top = screen.Bounds.Top + (screen.Bounds.Height - window.Height) / 2;
      }

      public static Screen FindScreen(Window window)
      {
         // With one monitor the loop is skipped and the primary screen is returned directly.
         if (Screen.AllScreens.Length > 1)
         {
            foreach (Screen scr in Screen.AllScreens)
            {
               // Picks the first screen whose bounds contain the window's top-left corner, edges
               // included. A window whose corner lies off every screen gets the primary screen.
               if (window.Left >= scr.Bounds.X)
               {
                  if (window.Left <= scr.Bounds.Right)
                  {
                     if (window.Top >= scr.Bounds.Top)
                     {
                        if (window.Top <= scr.Bounds.Bottom)
                        {
                           return scr;
                        }
                     }
                  }
               }
            }
         }
         return Screen.PrimaryScreen;

      }

      public static void VerticallyTileWindows(List<Window> windows, Window currentWindow)
      {
         // Inserting at index 0 gives the current window the first column.
         if (!windows.Contains(currentWindow))
            windows.Insert(0, currentWindow);



         int column = 0;

         Screen screen = FindScreen(currentWindow);
         double windowHeight = screen.WorkingArea.Height;
         // For example, 1920 units of working width and 3 windows give 640 each. A larger MinWidth
         // raises windowWidth, and the raised value carries over to every later window.
         double windowWidth = screen.WorkingArea.Width / windows.Count;

         foreach (Window window in windows)
         {
            if (windowWidth < window.MinWidth)
               windowWidth = window.MinWidth;
            if (windowHeight < window.MinHeight)
               windowHeight = window.MinHeight;

            window.Top = screen.WorkingArea.Top;
            window.Left = column * windowWidth + screen.WorkingArea.Left;
            window.Width = windowWidth;
            window.Height = windowHeight;

            column += 1;
            // Wraps to column 0 when the next column would pass the right edge, so extra windows
            // are stacked over earlier ones. With 640-wide columns on 1920, the wrap happens after
            // the third window.
            if ((column + 1) * windowWidth > screen.WorkingArea.Width)
            {
               column = 0;
            }
         }
      }

      public static void HorizontallyTileWindows(List<Window> windows, Window currentWindow)
      {
         if (!windows.Contains(currentWindow))
            windows.Insert(0, currentWindow);

         int row = 0;

         Screen screen = FindScreen(currentWindow);
         // Rows mirror the vertical tiling: height is split by count, width is full, and a larger
         // MinHeight persists for the windows after it.
         double windowHeight = screen.WorkingArea.Height / windows.Count;
         double windowWidth = screen.WorkingArea.Width;

         foreach (Window window in windows)
         {
            if (windowWidth < window.MinWidth)
               windowWidth = window.MinWidth;
            if (windowHeight < window.MinHeight)
               windowHeight = window.MinHeight;

            window.Top = row * windowHeight + screen.WorkingArea.Top;
            window.Left = screen.WorkingArea.Left;
            window.Width = windowWidth;
            window.Height = windowHeight;

            row += 1;
            // Wraps to the top row when the next row would pass the bottom edge.
            if ((row + 1) * windowHeight > screen.WorkingArea.Height)
            {
               row = 0;
            }
         }
      }

      public static void TileWindows(List<Window> windows, Window currentWindow)
      {
         if (!windows.Contains(currentWindow))
            windows.Insert(0, currentWindow);

         int row = -1; // because we increment it before we use it
         int column = 0;
         Screen screen = FindScreen(currentWindow);
         // Uses a size×size grid, where position counts the empty cells. While cells are still
         // empty, columns hold fewer rows and their windows are taller. For example, 5 windows
         // give size 3 and position 4: the first column holds one full-height window, and the
         // second and third columns hold two half-height windows each.
         double size = Math.Ceiling(Math.Sqrt(windows.Count));
         double position = size * size - windows.Count;
         double width = screen.WorkingArea.Width / size;
         double height = 0;
         foreach (Window window in windows)
         {
            if (position > 0)
            {
               // The row limit shrinks with ceil(position/size). Moving to a new column consumes
               // one empty cell, and height is recomputed from that column's row count.
               if (row < size - 1 - Math.Ceiling((double)position / size))
                  row++;
               else
               {
                  row = 0;
                  column++;
                  position--;
               }
               height = screen.WorkingArea.Height / (size - Math.Ceiling((double)position / size));
            }
            else
            {
               // Once no empty cells remain, each column holds exactly size rows.
               height = screen.WorkingArea.Height / (size);
               if (row < size - 1)
                  row++;
               else
               {
                  row = 0;
                  column++;
               }
            }
            window.Left = column * width + screen.WorkingArea.Left;
            window.Top = row * height + screen.WorkingArea.Top;
            window.Width = width;
            window.Height = height;
         }
      }

      public static void CascadeWindows(List<Window> windows, Window currentWindow)
      {
         if (!windows.Contains(currentWindow))
            windows.Insert(windows.Count, currentWindow);

         Screen screen = FindScreen(currentWindow);
         // Each window is shifted down and right by the caption height.
         int offset = SystemInformation.CaptionHeight;

         double height = 100;
         double width = 100;

         // Windows are shrunk by (n−1) offsets so the last one still fits. For example, 4 windows,
         // an offset of 23 and a height of 1040 give 971.
         double windowHeight = screen.WorkingArea.Height - ((windows.Count - 1) * offset);
         double windowWidth = screen.WorkingArea.Width - ((windows.Count - 1) * offset);

         int row = -1;
         int column = -1;

         foreach (Window window in windows)
         {
            height = window.MinHeight;
            width = window.MinWidth;

            if (windowHeight < height)
               windowHeight = height;
            if (windowWidth < width)
               windowWidth = width;

            row += 1;
            column += 1;
            // When the next step would push a window past the working area, both counters return
            // to 0 and the cascade restarts at the top-left corner.
            if ((column * offset + windowHeight) > screen.WorkingArea.Height
             || (row * offset + windowWidth) > screen.WorkingArea.Width)
            {
               column = 0;
               row = 0;
            }

            window.Left = column * offset + screen.WorkingArea.Left;
            window.Top = row * offset + screen.WorkingArea.Top;
            window.Width = windowWidth;
            window.Height = windowHeight;
         }
      }
   }

}
