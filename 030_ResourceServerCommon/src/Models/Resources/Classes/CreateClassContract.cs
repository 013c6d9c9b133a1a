/*
 * Carries the name and ClassId needed to create a class.
 */
namespace ResourceServer.Common.Models.Resources.Classes
{
    public class CreateClassContract
    {
        public string Name { get; set; }
        public string ClassId { get; set; }
    }
}
