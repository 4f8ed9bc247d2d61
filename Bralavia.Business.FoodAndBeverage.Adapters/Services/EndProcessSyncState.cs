/*
 * Ends the sync chain: NextState is null, so no further state follows. When no instance sync was
 * set during the run, it loads the most recently created one.
 */
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public class EndProcessSyncState : SyncState
    {
        public EndProcessSyncState() : base("END_PROCESS_SYNC")
        {
            NextState = null;
        }

        public override bool Execute(SyncContext context)
        {
            if (context.CurrentInstanceSync == null)
            {
                // FirstOrDefault leaves CurrentInstanceSync null when no instance sync exists at
                // all.
                context.CurrentInstanceSync = context.InstanceSyncRepository.GetList(new Criteria(new Option { OrderBy = "CreatedDate desc" })).FirstOrDefault();
            }
            context.Logger.Message("Sync Process ending.");

            return true;
        }
    }
}
