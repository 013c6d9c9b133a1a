/*
 * MediatR request with no payload for a cursor-down button press.
 */
using MediatR;

namespace Artemis.Common.Notifications;

public class CursorDownButtonPressedRequest : IRequest;
