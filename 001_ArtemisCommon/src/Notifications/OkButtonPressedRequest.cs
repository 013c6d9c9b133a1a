/*
 * MediatR request with no payload for an OK button press.
 */
using MediatR;

namespace Artemis.Common.Notifications;

public class OkButtonPressedRequest : IRequest;
