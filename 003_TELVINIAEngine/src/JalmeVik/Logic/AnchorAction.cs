namespace JalmeVik
{
    /// <summary>
    /// A place in a LogicSet that GoToAnchorAction (or LogicAction.ExecuteIfActive) jumps to; passing it does nothing.
    /// </summary>
    public class AnchorAction : LogicAction
    {
        public AnchorAction()
            : base("Anchor Action")
        {
        }

        protected override void Execute()
        {
            ExecuteNext();
        }

        public override object Clone()
        {
            return new AnchorAction();
        }
    }
}
