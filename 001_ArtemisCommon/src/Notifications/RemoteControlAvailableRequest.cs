/*
 * MediatR request carrying whether the remote control is available.
 */
using MediatR;

namespace Artemis.Common.Notifications;

public class RemoteControlAvailableRequest : IRequest
{
  public RemoteControlAvailableRequest(bool available)
  {
    Available = available;
  }

  public bool Available { get; }
}
