/*
 * Shot styling written as given into SVG stroke and fill attributes.
 */
namespace Artemis.Common.Extensions.TargetPicture
{
  public class TargetPictureShotConfig
  {
    public double BorderWidth { get; set; }
    public string? FillColor { get; set; }
    
    public string? BorderColor { get; set; }
  }
}
