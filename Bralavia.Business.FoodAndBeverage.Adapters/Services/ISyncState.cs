/*
 * Defines one state in a linked chain of sync steps: each state has a Name and a settable
 * NextState, and both executes and advances against a shared SyncContext.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public interface ISyncState
    {
        ISyncState NextState { get; set; }

        string Name { get; }

        void Next(SyncContext context);

        bool Execute(SyncContext context);
    }

}
