/*
 * Supplies the current time from WGDB.Now through IDateTimeProvider, so the sync states read the
 * clock through one injectable source.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Database;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime Now => WGDB.Now;
    }
}
