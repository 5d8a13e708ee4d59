/*
 * Three flags, one per native ad kind: custom template, app install, content.
 */
namespace GoogleMobileAds.iOS {
  
  public struct NativeAdTypes {
    public bool CustomTemplateAd;
    public bool AppInstallAd;
    public bool ContentAd;
  }
}
