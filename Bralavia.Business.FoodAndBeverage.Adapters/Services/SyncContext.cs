/*
 * Runs one catalog sync as a state machine and carries everything the states share: the catalog
 * and run repositories, the provider, the logger, the catalog collections that states fill and
 * read, and the run record being checked. ExecuteCatalogSync starts the loop, and each pass
 * executes the current state through Request and then lets that state advance through NextState. A
 * state can change where the loop goes by calling GoError or Go from inside its Execute, because
 * both rewrite the current state's NextState before it is used. Exceptions inside the loop send
 * the run to the error state instead of ending it.
 */
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.Adapters.Services.Sync;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.Adapters.Interfaces;
using System;
using System.Collections.Generic;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    /// <summary>
    /// Holds shared data and services for one sync run and drives the state machine until a state
    /// leaves no next state.
    /// </summary>
    public class SyncContext : ISyncContext
    {
        public ISyncState State { get; set; }
        public ICatalogRepository CatalogRepository { get; private set; }
        public IInstancesSyncRepository InstanceSyncRepository { get; private set; }
        public ISyncProvider SyncProvider { get; private set; }
        public ILogger Logger { get; private set; }
        /// <summary>
        /// Filled and read by the states, not by this class; the insert step does nothing while
        /// either this or CatalogSyncToInserted is still null.
        /// </summary>
        public IEnumerable<ICatalog> AllCatalogs { get; set; }
        public IEnumerable<ICatalog> AllCatalogsSync { get; set; }
        public IEnumerable<ICatalog> CatalogSyncToDeleted { get; set; }
        public IEnumerable<ICatalog> CatalogSyncToInserted { get; set; }
        public IEnumerable<ICatalog> CatalogSyncToUpdated { get; set; }
        /// <summary>
        /// The checking step reads this run's expected inserted, updated and deleted totals from
        /// here and writes the final status back; GoError and the loop's catch add attempts to it.
        /// </summary>
        public IInstancesSync CurrentInstanceSync { get; internal set; }

        private CatalogProfile _entityProfile = new CatalogProfile();

        public Mapper<CatalogDto, Catalog> CatalogSyncMapper;
        public Mapper<IEnumerable<CatalogDto>, IEnumerable<Catalog>> CatalogSyncListMapper;
        private readonly IDateTimeProvider _dateTimeProvider;

        public SyncContext(
            ICatalogRepository CatalogRepository,
            IInstancesSyncRepository InstanceSyncRepository,
            ISyncProvider SyncProvider,
            ILogger Logger,
            IDateTimeProvider dateTimeProvider)
        {
            this.CatalogRepository = CatalogRepository ?? throw new ArgumentNullException(nameof(CatalogRepository));
            this.InstanceSyncRepository = InstanceSyncRepository ?? throw new ArgumentNullException(nameof(InstanceSyncRepository));
            this.SyncProvider = SyncProvider ?? throw new ArgumentNullException(nameof(SyncProvider));
            this.Logger = Logger ?? throw new ArgumentNullException(nameof(Logger));

            // Both mappers are built from the same profile instance.
            this.CatalogSyncMapper = new Mapper<CatalogDto, Catalog>(_entityProfile);
            this.CatalogSyncListMapper = new Mapper<IEnumerable<CatalogDto>, IEnumerable<Catalog>>(_entityProfile);
            this._dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        }

        public IInstancesSync ExecuteCatalogSync()
        {
            try
            {
                Logger.Message("----Init DB sync catalog----");

                // Every run starts from the init state; each state picks its own successor.
                State = new InitProcessSyncState(_dateTimeProvider);

                // The loop ends only when a state's Next call leaves State null.
                while (State != null)
                {
                    try
                    {
                        Request();
                        NextState();
                    }
                    catch (Exception e)
                    {
                        // Replacing State itself, not NextState, makes the error state run on the
                        // next pass. If Execute throws, NextState is skipped, so the failing state
                        // never advances to its own successor.
                        State = new ErrorProcessSyncState(_dateTimeProvider);
                        Logger.Exception(e);
                        CurrentInstanceSync.Attemps = CurrentInstanceSync.Attemps + 1;
                    }
                }

                Logger.Message("----End DB sync catalog----");

                return CurrentInstanceSync;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // Rethrown after logging, so a failure outside the state loop reaches the caller
                // and no run record is returned.
                throw;
            }
        }

        /// <summary>
        /// Redirects the current state's successor to the error state; it takes effect when the
        /// loop next advances.
        /// </summary>
        public void GoError(string errorMessage)
        {
            Logger.Error(errorMessage);
            CurrentInstanceSync.Attemps = CurrentInstanceSync.Attemps + 1;
            // Only works when called during the current state's Execute, before NextState runs.
            // For example, the checking step calls this after a failed update and returns false:
            // Request logs a warning, then Next moves to the error state.
            State.NextState = new ErrorProcessSyncState(_dateTimeProvider);
        }

        /// <summary>
        /// Overrides the successor set in the current state's constructor, only for this run's
        /// flow.
        /// </summary>
        public void Go(ISyncState nextState, string message = null)
        {
            if (!string.IsNullOrEmpty(message))
            {
                Logger.Message(message);
            }

            // Replaces whatever successor the state's constructor set, so the default chain is
            // skipped for this step.
            State.NextState = nextState;
        }

        private void Request()
        {
            Logger.Message("Init step '" + State.Name + "'...");
            // A false result is only logged; moving on still follows NextState.
            if (State.Execute(this))
            {
                Logger.Message("...End succesfully. '" + State.Name + "'.");
            }
            else
            {
                Logger.Warn("...End with errors.'" + State.Name + "'.");
            }
        }

        private void NextState()
        {
            State.Next(this);
        }
    }
}
