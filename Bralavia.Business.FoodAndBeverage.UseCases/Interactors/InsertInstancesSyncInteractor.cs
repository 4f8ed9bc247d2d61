/*
 * Handles a request to record a new instances-sync row, inserting it only when the state of the
 * existing sync rows allows it. Handle validates the input with the injected rules, maps the DTO
 * to an entity, and asks ValidateConditionsToInsertInstanceSync whether to insert. That check does
 * more than read: it rewrites the statuses of existing rows through the same repository, and it
 * may reset one failed row for retry instead of allowing a new one. Every outcome, including any
 * exception, is reported through a RequestResultBuilder, so callers get a result object and never
 * a thrown error.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.ExtensionMethods;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    public class InsertInstancesSyncInteractor :
        IInteractorRequestHandler<InsertInstancesSyncInDto, InsertInstancesSyncOutDto>
    {
        #region Constants

        /// <summary>
        /// Compared with SyncInsertedBy to recognise pending rows that are eligible to be timed out
        /// when they predate the sync cutoff.
        /// </summary>
        private const string INSERTED_BY_SYSTEM = "System";

        #endregion Constants

        #region Members

        /// <summary>
        /// This mapper and the reverse one below are built from the single _entityProfile instance.
        /// </summary>
        private readonly Domain.Common.Mapper<InsertInstancesSyncInDto, Domain.Entities.InstancesSync>
            _inDtoToEntityMapper;

        private readonly Domain.Common.Mapper<Domain.Entities.InstancesSync, InsertInstancesSyncOutDto>
            _entityToOutDtoMapper;

        private readonly IGeneralParamController _generalParamController;

        private readonly IInstancesSyncRepository _instancesSyncRepository;

        private readonly IRules<InsertInstancesSyncInDto> _insertInstancesSyncRules;

        private readonly IDateTimeProvider _dateTimeProvider;

        private readonly InstancesSyncProfile _entityProfile = new InstancesSyncProfile();

        #endregion Members

        #region Constructor

        /// <summary>
        /// Null dependencies fail at construction. The two mappers are created here from the
        /// field-initialised profile, which already exists when the constructor body runs.
        /// </summary>
        public InsertInstancesSyncInteractor(IGeneralParamController GeneralParamController,
            IInstancesSyncRepository InstancesSyncRepository, IDateTimeProvider dateTimeProvider,
            IRules<InsertInstancesSyncInDto> insertInstancesSyncRules)
        {
            _generalParamController = GeneralParamController ?? throw new ArgumentNullException(nameof(GeneralParamController));
            _instancesSyncRepository = InstancesSyncRepository ?? throw new ArgumentNullException(nameof(InstancesSyncRepository));
            _insertInstancesSyncRules = insertInstancesSyncRules ?? throw new ArgumentNullException(nameof(insertInstancesSyncRules));
            _inDtoToEntityMapper = new Domain.Common.Mapper<InsertInstancesSyncInDto, Domain.Entities.InstancesSync>(_entityProfile);
            _entityToOutDtoMapper = new Domain.Common.Mapper<Domain.Entities.InstancesSync, InsertInstancesSyncOutDto>(_entityProfile);
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        }

        #endregion Constructor

        #region Public Methods

        public IRequestResult<InsertInstancesSyncOutDto> Handle(InsertInstancesSyncInDto data)
        {
            // Collects values and messages; whatever branch is taken, Create at the end produces
            // the response.
            var _builder = new RequestResultBuilder<InsertInstancesSyncOutDto>();

            try
            {
                // A non-empty result means the input is invalid. Each error is added with code "3"
                // and nothing touches the repository.
                var validationResult = _insertInstancesSyncRules.Validate(data);

                if (!validationResult.Any())
                {
                    var _instancesSyncEntity = _inDtoToEntityMapper.Map(data);
                    // If mapping yields null, no value or message is added, and the result comes
                    // back empty.
                    if (_instancesSyncEntity != null)
                    {
                        // This call can update existing rows even when it returns false, so
                        // calling it has side effects on every request.
                        if (ValidateConditionsToInsertInstanceSync(data.NumberAttemps))
                        {
                            // Status and creation time are set here and override any mapped
                            // values. CreatedDate is what later calls compare with SynchroDateTime
                            // when deciding on a timeout.
                            _instancesSyncEntity.SyncStatus = Domain.Interfaces.Enums.InstanceSyncStatus.ReadyToSync;
                            _instancesSyncEntity.CreatedDate = _dateTimeProvider.Now;
                            // A null return from Insert is treated as a database failure and
                            // reported with code "999999".
                            var _instancesSyncInsert = (Domain.Entities.InstancesSync)_instancesSyncRepository.Insert(_instancesSyncEntity);
                            if (_instancesSyncInsert != null)
                            {
                                _builder.AddValue(_entityToOutDtoMapper.Map(_instancesSyncInsert));
                                _builder.AddMessage("instances sync was inserted successfully");
                            }
                            else
                            {
                                _builder.AddMessageError("999999", "Unexpected database error");
                            }
                        }
                        else
                            _builder.AddMessage("instances sync was not inserted.");
                    }
                }
                else
                    validationResult.ForEach(error => _builder.AddMessageError("3", error.Message));
            }
            catch (Exception ex)
            {
                // Any exception, including one from the repository updates inside the condition
                // check, becomes one error message carrying the exception text.
                _builder.AddMessageError(Constants.Errors.UnexpectedCode, Constants.Errors.UnexpectedMessage + ex.Message);
            }

            return _builder.Create();
        }

        /// <summary>
        /// Returns true only when no row is waiting, retryable or running and the configured time
        /// of day has been reached. The steps run in a fixed order because each one changes the
        /// statuses that the later counts see.
        /// </summary>
        private bool ValidateConditionsToInsertInstanceSync(int numberAttemps)
        {
            bool Status_ErrorStartSync;
            bool Status_Error;
            bool Status_Timeout;

            // Rows left in WarmingUp are moved to ErrorStartSync, so the retry step below can pick
            // them up on this same call.
            bool Status_WarmingUp = _instancesSyncRepository.Count(new InstancesSyncFilter() { SyncStatus = (int?)Domain.Interfaces.Enums.InstanceSyncStatus.WarmingUp }) > 0;

            if (Status_WarmingUp)
            {
                var instancesSyncEntityList = _instancesSyncRepository.GetList(new Criteria(new InstancesSyncFilter() { SyncStatus = (int?)Domain.Interfaces.Enums.InstanceSyncStatus.WarmingUp })).ToList();
                if (instancesSyncEntityList != null && instancesSyncEntityList.Any())
                    instancesSyncEntityList.ForEach(c =>
                    {
                        c.SyncStatus = Domain.Interfaces.Enums.InstanceSyncStatus.ErrorStartSync;
                        _instancesSyncRepository.Update(c);
                    });
            }

            // Rows matched by Diff_SyncStatus = Error with GreaterThan_Attemps = numberAttemps - 1
            // are set to Error. With numberAttemps = 3, the filter receives 2.
            if (_instancesSyncRepository.Count(new InstancesSyncFilter()
            {
                Diff_SyncStatus =(int?)(Domain.Interfaces.Enums.InstanceSyncStatus.Error),
                GreaterThan_Attemps = (numberAttemps -1)
            }) > 0)
            {
                var instancesSyncEntityList = _instancesSyncRepository.GetList(new Criteria(new InstancesSyncFilter()
                {
                    Diff_SyncStatus = (int?)(Domain.Interfaces.Enums.InstanceSyncStatus.Error),
                    GreaterThan_Attemps = (numberAttemps - 1)
                })).ToList();
                if (instancesSyncEntityList != null && instancesSyncEntityList.Any())
                    instancesSyncEntityList.ForEach(c =>
                    {
                        c.SyncStatus = Domain.Interfaces.Enums.InstanceSyncStatus.Error;
                        _instancesSyncRepository.Update(c);
                    });
            }

            // Each of these three flags checks for a row in a retryable status whose attempt count
            // is below numberAttemps.
            Status_ErrorStartSync = _instancesSyncRepository.Count(new InstancesSyncFilter()
            {
                SyncStatus = (int)Domain.Interfaces.Enums.InstanceSyncStatus.ErrorStartSync,
                LessThan_Attemps = numberAttemps
            }) > 0;

            Status_Error = _instancesSyncRepository.Count(new InstancesSyncFilter()
            {
                SyncStatus = (int?)Domain.Interfaces.Enums.InstanceSyncStatus.Error,
                LessThan_Attemps = numberAttemps
            }) > 0;

            Status_Timeout= _instancesSyncRepository.Count(new InstancesSyncFilter()
            {
                SyncStatus = (int?)Domain.Interfaces.Enums.InstanceSyncStatus.Timeout,
                LessThan_Attemps = numberAttemps
            }) > 0;

            if (Status_ErrorStartSync || Status_Error || Status_Timeout)
            {
                // Statuses are tried in the order ErrorStartSync, Error, Timeout. Only the first
                // row found is reset to ReadyToSync, with its catalog counts and SyncDate cleared.
                // The method then returns false, so that row is retried and no new row is
                // inserted.
                foreach (Domain.Interfaces.Enums.InstanceSyncStatus statusValue in new List<Domain.Interfaces.Enums.InstanceSyncStatus>() {
                 Domain.Interfaces.Enums.InstanceSyncStatus.ErrorStartSync,
                 Domain.Interfaces.Enums.InstanceSyncStatus.Error,
                 Domain.Interfaces.Enums.InstanceSyncStatus.Timeout
                })
                {
                    var instanceSyncRow = _instancesSyncRepository.Get(new InstancesSyncFilter() { SyncStatus = (int)statusValue });
                    if (instanceSyncRow != null)
                    {

                        instanceSyncRow.CatalogInserted = null;
                        instanceSyncRow.CatalogUpdated = null;
                        instanceSyncRow.CatalogDeleted = null;
                        instanceSyncRow.SyncDate = null;
                        instanceSyncRow.SyncStatus = Domain.Interfaces.Enums.InstanceSyncStatus.ReadyToSync;
                        _instancesSyncRepository.Update(instanceSyncRow);
                        return false;
                    }
                }
            }

            // The cutoff timestamp used below, both for timing out old pending rows and for
            // limiting the in-progress and error checks to recent rows.
            var synchroDateTime = _generalParamController.SynchroDateTime;
  

            // An existing ReadyToSync row blocks insertion unless it was inserted by "System"
            // before the cutoff. In that case it is marked Timeout and evaluation continues.
            if (_instancesSyncRepository.Count(new InstancesSyncFilter() { SyncStatus = (int)Domain.Interfaces.Enums.InstanceSyncStatus.ReadyToSync }) > 0)
            {
                var instanceSyncRow = _instancesSyncRepository.Get(new InstancesSyncFilter() { SyncStatus = (int)Domain.Interfaces.Enums.InstanceSyncStatus.ReadyToSync });
                if (instanceSyncRow != null)
                {
                    var createdDate = instanceSyncRow.CreatedDate;
                    if (instanceSyncRow.SyncInsertedBy == INSERTED_BY_SYSTEM && createdDate < synchroDateTime)
                    {
                        instanceSyncRow.SyncStatus = Domain.Interfaces.Enums.InstanceSyncStatus.Timeout;
                        _instancesSyncRepository.Update(instanceSyncRow);
                    }
                    else return false;
                }
            }


            var synchroTime = _generalParamController.SynchroTime;
            // Only the time of day counts. For example, with SynchroTime 02:00 and a current time
            // of 01:30, the method returns false.
            if (_dateTimeProvider.Now.TimeOfDay < synchroTime) return false;

            // A row in progress, or one in error with enough attempts, that has a SyncDate after
            // the cutoff still blocks a new insert.
            var progress = _instancesSyncRepository.Count(new InstancesSyncFilter() { SyncStatus = (int)Domain.Interfaces.Enums.InstanceSyncStatus.InProgress, GreaterThan_SyncDate = synchroDateTime }) > 0;
            var error = _instancesSyncRepository.Count(new InstancesSyncFilter() { SyncStatus = (int)Domain.Interfaces.Enums.InstanceSyncStatus.Error, GreaterThan_SyncDate = synchroDateTime, GreaterThan_Attemps = numberAttemps - 1 }) > 0;
            if (progress || error)
                return false;

            // Every blocking condition has been passed, so Handle may insert a new ReadyToSync
            // row.
            return true;
        }
        #endregion Public Methods
    }
}
