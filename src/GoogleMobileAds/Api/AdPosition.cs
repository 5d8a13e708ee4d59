/*
 * Six screen placements a banner view can be created with.
 */
namespace GoogleMobileAds.Api {
  
  public enum AdPosition {
    Top = 0,
    Bottom = 1,
    TopLeft = 2,
    TopRight = 3,
    BottomLeft = 4,
    BottomRight = 5
  }
}
