/*
 * MediatR requests for the call button and for a continue button chosen by index.
 */
using MediatR;

namespace Artemis.Common.Notifications;

public class CallButtonPressedRequest : IRequest;

public class ContinueButtonPressedRequest : IRequest
{
  public int ButtonIndex { get; }

  public ContinueButtonPressedRequest(int buttonIndex)
  {
    ButtonIndex = buttonIndex;
  }
}
