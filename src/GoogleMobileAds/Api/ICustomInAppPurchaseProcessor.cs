/*
 * Contract for handling a custom in-app purchase that is passed in.
 */
namespace GoogleMobileAds.Api {
  
  public interface ICustomInAppPurchaseProcessor {
    void ProcessInAppPurchase(ICustomInAppPurchase purchase);
  }
}
