/*
 * MediatR request for a zoom button press, carrying the button's index.
 */
using System;
using MediatR;

namespace Artemis.Common.Notifications;

public class ZoomButtonPressedRequest : IRequest
{
  public int Index { get; }

  public ZoomButtonPressedRequest(int index)
  {
    Index = index;
  }
}
