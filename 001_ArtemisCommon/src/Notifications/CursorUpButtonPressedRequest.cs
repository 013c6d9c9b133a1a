/*
 * MediatR request with no payload for a cursor-up button press.
 */
using MediatR;

namespace Artemis.Common.Notifications;

public class CursorUpButtonPressedRequest : IRequest
{
}
