/*
 * Runs a catalog synchronisation and returns the catalogs that sync produced. Two general
 * parameters gate the work: sync must be enabled, and an export code must be set. The handler then
 * records a sync instance carrying the caller's attempt count and asks the sync context to run the
 * catalog sync. The returned instance's Id is used as a filter, so only catalogs tagged with that
 * sync are read, mapped and returned as a single collection value. Each stop point gives its own
 * result: disabled gives a plain message, a missing export code gives error "3", a null sync
 * instance gives error "999999", and no synced rows gives a success message with no value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    public class SyncCatalogInteractor
        : IInteractorRequestHandler<SyncCatalogInDto, IEnumerable<GetListCatalogOutDto>>
    {
        /// <summary>
        /// Stored as the inserted-by value on every sync instance that this handler records.
        /// </summary>
        private const string INSERTED_BY_SYSTEM = "System";

        #region Fields
        private readonly IGeneralParamController _GeneralParamController;
        private readonly ICatalogRepository _CatalogRepository;
        private readonly ISyncContext _SyncContext;
        private readonly IInstancesSyncController _InstancesSyncController;
        private readonly Mapper<IEnumerable<Catalog>, IEnumerable<GetListCatalogOutDto>> _entityToOutDtoMapper;
        private readonly CatalogProfile _entityProfile = new CatalogProfile();
        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="GeneralParamController"></param>
        /// <param name="CatalogRepository"></param>
        /// <param name="SyncContext"></param>
        /// <param name="InstancesSyncController"></param>
        public SyncCatalogInteractor(IGeneralParamController GeneralParamController, ICatalogRepository CatalogRepository, ISyncContext SyncContext, IInstancesSyncController InstancesSyncController)
        {
            _GeneralParamController = GeneralParamController ?? throw new ArgumentNullException("GeneralParamController");
            _CatalogRepository = CatalogRepository ?? throw new ArgumentNullException("CatalogRepository");
            _SyncContext = SyncContext ?? throw new ArgumentNullException("SyncContext");
            _InstancesSyncController = InstancesSyncController ?? throw new ArgumentNullException("InstancesSyncController");
            _entityToOutDtoMapper = new Mapper<IEnumerable<Catalog>, IEnumerable<GetListCatalogOutDto>>(_entityProfile);
        }
        #endregion Constructors

        #region IInteractorRequestHandler

        /// <summary>
        ///     Sync(Catalog)
        /// </summary>
        /// <param name="syncCatalog"></param>
        /// <returns>
        ///     GetCatalog
        /// </returns>
        public IRequestResult<IEnumerable<GetListCatalogOutDto>> Handle(SyncCatalogInDto syncCatalog)
        {
            RequestResultBuilder<IEnumerable<GetListCatalogOutDto>> _builder = new RequestResultBuilder<IEnumerable<GetListCatalogOutDto>>();
            try
            {
                // When sync is disabled the handler returns only an informational message, so
                // callers see no error and get no value.
                if (_GeneralParamController.SynchroEnabled)
                {
                    // A null or empty export code stops the run before any sync instance is
                    // recorded or any sync is executed.
                    if (!string.IsNullOrEmpty(_GeneralParamController.SynchroExportCode))
                    {
                        // The instance record is inserted before ExecuteCatalogSync runs. A null
                        // syncCatalog fails here when Attemps is read, and the catch reports that
                        // failure.
                        _InstancesSyncController.InsertInstancesSync(new InsertInstancesSyncInDto()
                        {
                            SyncInsertedBy = INSERTED_BY_SYSTEM,
                            NumberAttemps = syncCatalog.Attemps
                        });

                        // The instance returned here supplies the Id that scopes the catalog query
                        // below; a null return is treated as a database error.
                        var instancesSync = _SyncContext.ExecuteCatalogSync();
                        if (instancesSync != null)
                        {
                            // The filter limits the list to catalogs whose SyncId matches this
                            // run; for example, an instance Id of 42 returns only catalogs tagged
                            // 42.
                            var criteria = new Criteria(
                          new CatalogFilter()
                          {
                              SyncId = instancesSync.Id
                          });

                            var syncedCatalogList = (IEnumerable<Catalog>)_CatalogRepository.GetList(criteria);
                            // A null list and an empty list are handled alike: the sync counts as
                            // completed, but no value is added.
                            if (syncedCatalogList != null && syncedCatalogList.Any())
                            {
                                var catalogDto = _entityToOutDtoMapper.Map(syncedCatalogList);
                                // The mapped collection goes in as a single value, because this
                                // handler's result type is itself an IEnumerable of DTOs.
                                _builder.AddValue(catalogDto);
                                _builder.AddMessage($"Sync catalogs completed successfully. Data was retrieved sucessfully");
                            }
                            else
                            {
                                _builder.AddMessage($"Sync catalogs completed successfully. Data was not retrieved. ");
                            }
                        }
                        else
                        {
                            _builder.AddMessageError("999999", "Unexpected database error");
                        }
                    }
                    else
                    {
                        _builder.AddMessageError("3", "ExportCode not informed.");
                    }
                }
                else
                {
                    _builder.AddMessage($"Synchro disabled.");
                }
            }
            catch (Exception ex)
            {
                _builder.AddMessageError(Constants.Errors.UnexpectedCode, Constants.Errors.UnexpectedMessage + ex.Message);
            }

            return _builder.Create();
        }
        #endregion IInteractorRequestHandler
    }
}
