using System.Collections.Generic;
using System.Data;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces
{
    /// <summary>
    /// Shows a list of DTOs as a table.
    /// </summary>
    public interface IDataTablePresenter<T>
    {
        DataTable Present(IEnumerable<T> list);
    }
}
