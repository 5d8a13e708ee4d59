/*
 * A purchase exposing its product id and accepting a recorded resolution.
 */
namespace GoogleMobileAds.Api {
  
  public interface ICustomInAppPurchase {
    string ProductId { get; }
    
    void RecordResolution(PurchaseResolutionType resolution);
  }
}
