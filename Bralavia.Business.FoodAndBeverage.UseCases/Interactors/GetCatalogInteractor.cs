/*
 * Handles a request for a single catalog: the input DTO is first checked by the injected rules,
 * and the repository is queried only when no validation results come back. A found catalog is
 * mapped to the output DTO and added as the value with a success message. A missing catalog gives
 * error "1", and each failed rule gives its own error "3". Every outcome, including any exception
 * thrown inside the try block, is recorded on one RequestResultBuilder, and Handle returns what it
 * creates.
 */
using System;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.ExtensionMethods;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    public class GetCatalogInteractor
        : IInteractorRequestHandler<GetCatalogInDto, GetCatalogOutDto>
    {
        #region Fields
        private readonly ICatalogRepository _CatalogRepository;
        private readonly IRules<GetCatalogInDto> _getCatalogRules;
        private readonly Mapper<Catalog, GetCatalogOutDto> _entityToOutDtoMapper;
        /// <summary>
        /// Field initializers run before the constructor body, so this profile already exists when
        /// the constructor passes it to the mapper.
        /// </summary>
        private readonly CatalogProfile _entityProfile = new CatalogProfile();
        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="CatalogRepository"></param>
        /// <param name="getCatalogRules"></param>
        public GetCatalogInteractor(ICatalogRepository CatalogRepository, IRules<GetCatalogInDto> getCatalogRules)
        {
            _CatalogRepository = CatalogRepository ?? throw new ArgumentNullException("CatalogRepository");
            _getCatalogRules = getCatalogRules ?? throw new ArgumentNullException("getCatalogRules");
            _entityToOutDtoMapper = new Mapper<Catalog, GetCatalogOutDto>(_entityProfile);
        }
        #endregion Constructors

        #region IInteractorRequestHandler

        /// <summary>
        ///     Get(Catalog)
        /// </summary>
        /// <param name="getCatalogInDto"></param>
        /// <returns>
        ///     GetCatalogOutDto
        /// </returns>
        public IRequestResult<GetCatalogOutDto> Handle(GetCatalogInDto getCatalogInDto)
        {
            // A new builder is made for each call, so messages and values never carry over between
            // requests.
            RequestResultBuilder<GetCatalogOutDto> _builder = new RequestResultBuilder<GetCatalogOutDto>();
            try
            {
                var validationResult = _getCatalogRules.Validate(getCatalogInDto);

                // With Rules<T> over BaseValidation, Validate returns only failing rules, so an
                // empty sequence means the input passed every rule.
                if (!validationResult.Any())
                {
                    // A null result stays null through this cast and is handled below; a non-null
                    // object that is not a Catalog makes the cast throw, and the catch reports it.
                    var catalog = (Catalog)_CatalogRepository.Get(getCatalogInDto);

                    if (catalog != null)
                    {
                        var dto = _entityToOutDtoMapper.Map(catalog);
                        _builder.AddValue(dto);
                        _builder.AddMessage("data was retrieved sucessfully");
                    }
                    else
                    {
                        // A lookup that finds nothing is reported as an error with code "1", not
                        // as an empty success.
                        _builder.AddMessageError("1", "data was not retrieved");
                    }
                }
                else
                {
                    // Each failing rule becomes its own error with code "3" and that rule's
                    // message; for example, two failed rules give two errors.
                    validationResult.ForEach(error => { _builder.AddMessageError("3", error.Message); });
                }
            }
            catch (Exception ex)
            {
                // The message is the fixed unexpected-error prefix followed by the exception's own
                // text.
                _builder.AddMessageError(Constants.Errors.UnexpectedCode, Constants.Errors.UnexpectedMessage + ex.Message);
            }

            return _builder.Create();
        }
        #endregion IInteractorRequestHandler
    }
}
