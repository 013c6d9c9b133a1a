/*
 * Exception whose message joins the component name with a caller-supplied reason why the abort was
 * refused.
 */
namespace Hephaistos.Common.Exceptions;

public class HephaistosCurrentComponentNotAbortableException : HephaistosException
{
    public HephaistosCurrentComponentNotAbortableException(string componentName, string reason)
        : base($"{componentName} is currently not abortable. Reason: {reason}")
    {
    }
}
