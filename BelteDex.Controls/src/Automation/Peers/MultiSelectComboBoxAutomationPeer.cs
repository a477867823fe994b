/*
 * Exposes a MultiSelectComboBox to UI Automation clients. Selection and item handling come from
 * SelectorAutomationPeer, and each item gets a ListBoxItemAutomationPeer. The peer also serves as
 * its own ExpandCollapse provider, reading and writing the owner's IsDropDownOpen. Clients learn
 * of drop-down state changes through RaiseExpandCollapseAutomationEvent.
 */
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;

namespace BelteDex.Controls.Automation.Peers
{
    /// <summary>
    /// UI Automation view of a MultiSelectComboBox: a combo box whose items are selectable list
    /// items and whose drop-down opens and closes through the ExpandCollapse pattern.
    /// </summary>
    public class MultiSelectComboBoxAutomationPeer : SelectorAutomationPeer, IExpandCollapseProvider
    {
        public MultiSelectComboBoxAutomationPeer(MultiSelectComboBox owner)
            : base(owner)
        {
        }

        /// <summary>
        /// The base keeps the constructor's owner as Owner, and the constructor accepts only a
        /// MultiSelectComboBox, so this cast holds.
        /// </summary>
        private MultiSelectComboBox OwningComboBox => (MultiSelectComboBox)Owner;

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Each item appears to clients as a list item under this combo box.
            return new ListBoxItemAutomationPeer(item, this);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ComboBox;
        }

        protected override string GetClassNameCore()
        {
            return nameof(MultiSelectComboBox);
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            // Returning this peer sends clients' Expand and Collapse calls to the explicit members
            // below. Every other pattern, such as Selection, comes from the base.
            if (patternInterface == PatternInterface.ExpandCollapse)
                return this;
            return base.GetPattern(patternInterface);
        }

        void IExpandCollapseProvider.Expand()
        {
            // A disabled control throws the exception UI Automation defines for acting on a
            // disabled element, and IsDropDownOpen stays unchanged.
            if (!IsEnabled()) throw new ElementNotEnabledException();
            OwningComboBox.IsDropDownOpen = true;
        }

        void IExpandCollapseProvider.Collapse()
        {
            if (!IsEnabled()) throw new ElementNotEnabledException();
            OwningComboBox.IsDropDownOpen = false;
        }

        /// <summary>
        /// This is read live from IsDropDownOpen, so it is only ever Expanded or Collapsed.
        /// </summary>
        ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState =>
            OwningComboBox.IsDropDownOpen ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;

        /// <summary>
        /// Tells automation clients that the drop-down opened (true) or closed (false).
        /// </summary>
        public void RaiseExpandCollapseAutomationEvent(bool oldValue, bool newValue)
        {
            // Both flags map the same way, so (false, true) reports Collapsed to Expanded.
            RaisePropertyChangedEvent(
                ExpandCollapsePatternIdentifiers.ExpandCollapseStateProperty,
                oldValue ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed,
                newValue ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed);
        }
    }
}
