using MediatR;

namespace Artemis.Common.Notifications;
/// <summary>
/// Notification for an undefined button pressed event
/// </summary>
public class UndefinedButtonPressedRequest : IRequest;
