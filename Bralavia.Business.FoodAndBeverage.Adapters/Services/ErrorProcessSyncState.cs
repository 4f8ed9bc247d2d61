/*
 * Marks the current instance sync as Error, stamps it with the current time, saves it and then
 * hands off to EndProcessSyncState. With no current instance sync it changes nothing and still
 * returns true.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Enums;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public class ErrorProcessSyncState : SyncState
    {
        private readonly IDateTimeProvider _dateTimeProvider;

        public ErrorProcessSyncState(IDateTimeProvider dateTimeProvider) : base("ERROR_PROCESS_SYNC")
        {
            NextState = new EndProcessSyncState();
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        }

        public override bool Execute(SyncContext context)
        {
            if (context.CurrentInstanceSync != null)
            {
                context.CurrentInstanceSync.SyncStatus = InstanceSyncStatus.Error;
                context.CurrentInstanceSync.SyncDate = _dateTimeProvider.Now;
                // The result of Update is not checked, so a failed save still ends the chain
                // normally.
                context.InstanceSyncRepository.Update(context.CurrentInstanceSync);
            }
            
            return true;
        }
    }
}
