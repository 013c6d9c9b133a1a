/*
 * Result of a group delete: the Deleted flag and a Message.
 */
namespace RangeConfigurator.Common.Models.Group
{
    public class DeleteGroupWarning
    {
        public bool Deleted { get; set; }
        public string Message { get; set; }
    }
}
