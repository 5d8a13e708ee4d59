/*
 * Reads a custom native template ad's id, asset names and keyed text or image bytes, and reports
 * clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common {
  
  internal interface ICustomNativeTemplateClient {
    string GetTemplateId();
    
    byte[] GetImageByteArray(string key);
    
    List<string> GetAvailableAssetNames();
    
    string GetText(string key);
    
    void PerformClick(string assetName);
    
    void RecordImpression();
  }
}
