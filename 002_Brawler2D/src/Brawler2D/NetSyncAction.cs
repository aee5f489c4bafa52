/*
 * A logic action that does no work of its own: executing it at once asks the parent logic set to
 * run the next action, and cloning yields a fresh instance.
 */
using JalmeVik;
using Brawler2D;

namespace Brawler2D
{
    class NetSyncAction : LogicAction, MNetUpdateMaster
    {
        public NetSyncAction() : base("NetSyncAction") { }

        protected override void Execute()
        {
            this.ExecuteNext();
        }

        public override void ExecuteNext() { 
            this.ParentLogicSet.ExecuteNext(this, false); 
        }

        public override object Clone() { 
            return new NetSyncAction(); 
        }
    }
}
