/*
 * MediatR request with no payload for a menu button press.
 */
using MediatR;

namespace Artemis.Common.Notifications;

public class MenuButtonPressedRequest : IRequest;
