/*
 * Turns DTOs into a DataTable whose columns mirror DTO's public properties. The constructor builds
 * an empty template once by reflection. Each Present call clones that template and adds one row
 * per item, reading properties in the same array order used for the columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Presenters
{
    public class DatatablePresenter<DTO> : IDataTablePresenter<DTO>
    {
        private readonly DataTable _dataTable;
        private readonly System.Reflection.PropertyInfo[] _properties;

        public DatatablePresenter()
        {
            var type = typeof(DTO);
            _properties = type.GetProperties();

            _dataTable = new DataTable();
            foreach (var prop in _properties)
            {
                // Nullable<T> properties get a column of the underlying type T, and null values
                // are stored as DBNull.
                _dataTable.Columns.Add(new DataColumn(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType));
            }
        }


        public DataTable Present(IEnumerable<DTO> list)
        {
            // Clone copies columns but no rows, so each call returns a new table and the template
            // stays empty. An empty list gives a table with columns and no rows.
            var result = _dataTable.Clone();
            foreach (var item in list)
            {
                object[] fields = new object[_properties.Length];
                for (int i = 0; i < _properties.Length; i++)
                {
                    fields[i] = _properties[i].GetValue(item) ?? DBNull.Value;
                }
                result.Rows.Add(fields);
            }
            return result;
        }
    }
}
