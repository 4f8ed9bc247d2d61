/*
 * Returns every catalog the repository lists for the given criteria, with no validation step. The
 * catalogs are mapped as one collection and then added to the builder one at a time. An empty list
 * is reported as a plain message rather than an error. Exceptions inside the try block become the
 * unexpected-error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    public class GetListCatalogInteractor : IInteractorRequestHandler<GetListCatalogInDto, GetListCatalogOutDto>
    {
        #region Fields
        private readonly ICatalogRepository _CatalogRepository;
        private readonly Mapper<IEnumerable<Catalog>, IEnumerable<GetListCatalogOutDto>> _entityToOutDtoMapper;
        private readonly CatalogProfile _entityProfile = new CatalogProfile();
        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="CatalogRepository"></param>
        public GetListCatalogInteractor(ICatalogRepository CatalogRepository)
        {
            _CatalogRepository = CatalogRepository ?? throw new ArgumentNullException("CatalogRepository");
            // The mapper works on whole sequences, so one Map call converts the full repository
            // result.
            _entityToOutDtoMapper = new Mapper<IEnumerable<Catalog>, IEnumerable<GetListCatalogOutDto>>(_entityProfile);
        }
        #endregion Constructors

        #region IInteractorRequestHandler

        /// <summary>
        ///     Get(Catalog)
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns>
        ///     GetListCatalogOutDto
        /// </returns>
        public IRequestResult<GetListCatalogOutDto> Handle(GetListCatalogInDto criteria)
        {
            RequestResultBuilder<GetListCatalogOutDto> _builder = new RequestResultBuilder<GetListCatalogOutDto>();
            try
            {
                // If GetList returns null, the Any call below throws ArgumentNullException, and
                // the catch turns it into the unexpected-error message.
                var catalogList = (IEnumerable<Catalog>)_CatalogRepository.GetList(criteria);

                if (catalogList.Any())
                {
                    // ToList forces the mapped sequence so that AddValue runs once per catalog;
                    // for example, three catalogs give three AddValue calls.
                    _entityToOutDtoMapper.Map(catalogList).ToList().ForEach(c =>
                    {
                        _builder.AddValue(c);
                    });
                    _builder.AddMessage("data was retrieved sucessfully");
                }
                else
                {
                    // No rows counts as a normal outcome here, so it uses AddMessage and not
                    // AddMessageError.
                    _builder.AddMessage("data was not retrieved");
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
