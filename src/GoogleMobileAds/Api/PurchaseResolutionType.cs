/*
 * Four outcomes a purchase resolution can record: failure, success, cancelled, invalid product.
 */
namespace GoogleMobileAds.Api {
  
  public enum PurchaseResolutionType {
    Failure = 0,
    Success = 1,
    Cancelled = 2,
    InvalidProduct = 3
  }
}
