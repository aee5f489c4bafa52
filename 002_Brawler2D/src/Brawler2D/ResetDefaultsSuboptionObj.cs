/*
 * Turns a key-bindings menu entry into a trigger: selecting it opens the parent's reset-defaults
 * dialog in place of the base selection behaviour.
 */
namespace Brawler2D
{
    class ResetDefaultsSuboptionObj : ChoiceSuboptionObj
    {
        public ResetDefaultsSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_RESET_DEFAULT")
        {
        }

        public override void SetHighlightedAndSelected()
        {
            (m_parentOptionObj as KeyBindingsOptionsObj).DisplayResetDefaultsDialog();
        }
    }
}
