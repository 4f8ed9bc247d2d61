/*
 * Base class for the sync states. Each state does its work in Execute, and Next moves the context
 * to the state fixed in its constructor. A null NextState ends the chain.
 */
namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public abstract class SyncState : ISyncState
    {
        public abstract bool Execute(SyncContext context);

        public ISyncState NextState { get; set; }
        public string Name { get; }

        protected SyncState(string Name)
        {
            this.Name = Name;
        }

        /// <summary>
        /// Next replaces the context's state even when it is null.
        /// </summary>
        public void Next(SyncContext context)
        {
            context.State = NextState;
        }

    }
}
