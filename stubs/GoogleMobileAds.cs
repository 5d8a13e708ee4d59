// Stand-in for the types of the Google Mobile Ads plugin, an ad service, that src/GoogleMobileAds
// uses and doesn't hold: empty, no ad is ever served.
using System;

namespace GoogleMobileAds.Api {
  public class AdRequest { }

  public class AdSize { }

  public class AdFailedToLoadEventArgs : EventArgs { }

  public class CustomNativeEventArgs : EventArgs { }
}
