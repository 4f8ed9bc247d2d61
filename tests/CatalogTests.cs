/*
 * Tests the catalog controller against rows written straight into food_beverage_catalogs: lookup
 * by id or external id, list filters, paging and ordering, and refusal of an order clause that
 * carries extra SQL, plus a check that every contract in DIServices' sync dependency map resolves
 * from the built provider. Each test starts from the empty tables that DbTest leaves, so only the
 * catalogs inserted in the test exist.
 */
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Adapters.Services;
using Bralavia.Business.FoodAndBeverage.Domain.Filters;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.Adapters.Enums;
using Xunit;

namespace FoodAndBeverage.Tests
{
    public class CatalogTests : DbTest
    {
        [Fact]
        public void EveryClassOfTheDependencyMapIsBuilt()
        {
            // GetDependencies gives the contract-to-class map for the SyncService segment; each
            // key must resolve to an instance assignable to it, so a registered class that cannot
            // be built fails here.
            var map = DIServices.GetDependencies(Get<IGeneralParamController>(), ModuleSegments.SyncService);
            foreach (var contract in map.TypeDependencies.Keys)
            {
                Assert.IsAssignableFrom(contract, Provider.GetService(contract));
            }
        }

        [Fact]
        public void GetCatalog_ByIdOrExternalId()
        {
            // Catalog returns the database id (fbc_id), while 501 is the external id; the two
            // lookups below use one kind each.
            var coffee = Catalog(501, 2, "Coffee");
            Catalog(502, 2, "Tea");
            var controller = Get<ICatalogController>();

            Assert.Equal("Coffee", controller.GetCatalog(new GetCatalogInDto { Id = coffee }).Values.Single().Name);
            Assert.Equal("Tea", controller.GetCatalog(new GetCatalogInDto { ExternalId = 502 }).Values.Single().Name);
            // An unknown id gives message code "1" and null Values rather than an empty list.
            var unknown = controller.GetCatalog(new GetCatalogInDto { Id = 999 });
            Assert.Equal("1", unknown.Messages.Single().Code);
            Assert.Null(unknown.Values);
        }

        [Fact]
        public void GetCatalogs_FilterPagesAndOrders()
        {
            Catalog(1, 2, "Coffee");
            Catalog(2, 2, "Tea");
            Catalog(3, 2, "Juice");
            var controller = Get<ICatalogController>();

            // Worked case: In_ExternalId keeps 1, 2 and 3; Like_Name "e" keeps all three, since
            // each name contains e; ordered by Name descending they are Tea, Juice, Coffee, and
            // with one row per page, page 2 holds Juice.
            var page = controller.GetCatalogs(new GetListCatalogInDto
            {
                Filter = new CatalogFilter { In_ExternalId = new long[] { 1, 2, 3 }, Like_Name = "e" },
                Option = new Option { Limit = 1, PageNumber = 2, OrderBy = "Name desc" }
            });
            Assert.Equal(new[] { "Juice" }, page.Values.Select(v => v.Name));

            // An empty result is not a failure: Success stays true while Values is null.
            var none = controller.GetCatalogs(new GetListCatalogInDto { Filter = new CatalogFilter { Name = "Water" } });
            Assert.True(none.Success);
            Assert.Null(none.Values);
            Assert.Equal("data was not retrieved", none.Messages.Single().Text);
        }

        [Fact]
        public void CatalogFilter_EachKindOfFilterSelectsItsRows()
        {
            Catalog(1, 1, "Drinks");
            Catalog(2, 2, "O'Brien's tea", pricePoints: 50);
            Catalog(3, 2, "Coffee", pricePoints: 100);
            Catalog(4, 3, "Call attendant");
            var controller = Get<ICatalogController>();
            // Returns the external ids in the order the controller gives them, or an empty array
            // when Values is null, which is how no match is reported.
            long[] Select(CatalogFilter filter) =>
                controller.GetCatalogs(new GetListCatalogInDto { Filter = filter }).Values?.Select(v => v.ExternalId).ToArray() ?? new long[0];

            // Name = null adds no name condition, so only Type applies; every stored name is
            // non-null, so a null-match would have returned nothing.
            Assert.Equal(new long[] { 2, 3 }, Select(new CatalogFilter { Type = 2, Name = null }));
            // The apostrophe in the searched text has to pass through as data for row 2 to match.
            Assert.Equal(new long[] { 2 }, Select(new CatalogFilter { Like_Name = "O'Brien" }));
            Assert.Equal(new long[] { 1, 3, 4 }, Select(new CatalogFilter { Diff_ExternalId = 2 }));
            // Greater and less than are strict: between 2 and 4 only 3 is left.
            Assert.Equal(new long[] { 3 }, Select(new CatalogFilter { GreaterThan_ExternalId = 2, LessThan_ExternalId = 4 }));
            // From and To include both ends, giving 2, 3 and 4.
            Assert.Equal(new long[] { 2, 3, 4 }, Select(new CatalogFilter { From_ExternalId = 2, To_ExternalId = 4 }));
            // No row sets a parent, so IsNull_ParentId true matches all and In_Type narrows to
            // types 1 and 3; false, below, matches none.
            Assert.Equal(new long[] { 1, 4 }, Select(new CatalogFilter { IsNull_ParentId = true, In_Type = new[] { 1, 3 } }));
            Assert.Empty(Select(new CatalogFilter { IsNull_ParentId = false }));
            // An empty In_Name list selects no row rather than dropping the condition.
            Assert.Empty(Select(new CatalogFilter { In_Name = new string[0] }));
            // PricePoints matches the exact value: the 50-point row and the rows with no price are
            // left out.
            Assert.Equal(new long[] { 3 }, Select(new CatalogFilter { PricePoints = 100 }));

            // An OrderBy carrying extra SQL is refused with message code "2" instead of being run.
            var refused = controller.GetCatalogs(new GetListCatalogInDto { Option = new Option { OrderBy = "Name; DROP TABLE accounts" } });
            Assert.Equal("2", refused.Messages.Single().Code);
        }
    }
}
