/*
 * A page of items plus a TotalCount that is set independently; Items starts as an empty list.
 */
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.Pagination
{
    public class ItemListWithTotal<T> where T : class
    {
        public int TotalCount { get; set; }

        public List<T> Items { get; set; } = new List<T>();
    }
}
