/*
 * Three gender values, numbered zero to two, with unknown first.
 */
namespace GoogleMobileAds.Api {
  
  public enum Gender {
    Unknown = 0,
    Male = 1,
    Female = 2
  }
}
