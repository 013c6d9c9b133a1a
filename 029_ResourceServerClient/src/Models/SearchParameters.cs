/*
 * Paging and query inputs: Take and Skip select a window, and Filter and Sort are passed as
 * strings. The empty constructor leaves 0, 0, null and null.
 */
namespace ResourceServer.Client.Models
{
    public class SearchParameters
    {
        public int Take { get; set; } 
        public int Skip { get; set; } 
        public string Filter { get; set; }
        public string Sort { get; set; }

        public SearchParameters() { }
        public SearchParameters(int take, int skip, string filter, string sort)
        {
            Take = take;
            Skip = skip;
            Filter = filter;
            Sort = sort;
        }
    }
}
