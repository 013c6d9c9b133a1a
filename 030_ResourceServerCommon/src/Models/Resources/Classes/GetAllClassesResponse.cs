/*
 * Wraps every returned class; the constructor starts Classes empty, so a result with no classes is
 * an empty list, not null.
 */
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.Classes
{
    public class GetAllClassesResponse
    {
        public GetAllClassesResponse()
        {
            Classes = new List<GetClassContact>();
        }
        public List<GetClassContact> Classes { get; set; }
    }
}
