#if UNITY_ANDROID || UNITY_IPHONE
using System;
using UnityEngine;
using System.Runtime.InteropServices;

namespace Google.Impl {
 /// <summary>Native implementation of GoogleSignIn future.</summary>
 internal class NativeFuture : BaseObject, FutureAPIImpl<GoogleSignInUser> {
  internal NativeFuture(IntPtr ptr) : base(ptr) {}

  public override void Dispose() {
   GoogleSignInImpl.GoogleSignIn_DisposeFuture(SelfPtr());
   base.Dispose();
  }

  /// <summary>Indicates whether or not the API call is completed.</summary>
  public bool Pending { get { return
   GoogleSignInImpl.GoogleSignIn_Pending(SelfPtr()); } }

  /// <summary>The result returned from the API call.</summary>
  public GoogleSignInUser Result {
   get {
    IntPtr handle = GoogleSignInImpl.GoogleSignIn_Result(SelfPtr());
    if (handle != IntPtr.Zero) {
     GoogleSignInUser user = new GoogleSignInUser();
     HandleRef userPtr = new HandleRef(user, handle);
     user.DisplayName = OutParamsToString(delegate(
      byte[] out_string, UIntPtr out_size) {
       return GoogleSignInImpl.GoogleSignIn_GetDisplayName(
        userPtr, out_string, out_size); });
     user.Email = OutParamsToString(delegate(byte[] out_string, UIntPtr out_size) {
      return GoogleSignInImpl.GoogleSignIn_GetEmail(
       userPtr, out_string, out_size); });
     user.FamilyName = OutParamsToString(delegate(
      byte[] out_string, UIntPtr out_size) {
       return GoogleSignInImpl.GoogleSignIn_GetFamilyName(
        userPtr, out_string, out_size); });
     user.GivenName = OutParamsToString(delegate(
      byte[] out_string, UIntPtr out_size) {
       return GoogleSignInImpl.GoogleSignIn_GetGivenName(
        userPtr, out_string, out_size); });
     user.IdToken = OutParamsToString(delegate(
      byte[] out_string, UIntPtr out_size) {
       return GoogleSignInImpl.GoogleSignIn_GetIdToken(
        userPtr, out_string, out_size); });
     user.AuthCode = OutParamsToString(delegate(
      byte[] out_string, UIntPtr out_size) {
       return GoogleSignInImpl.GoogleSignIn_GetServerAuthCode(
        userPtr, out_string, out_size); });
     string urlString = OutParamsToString(delegate(
      byte[] out_string, UIntPtr out_size) {
       return GoogleSignInImpl.GoogleSignIn_GetImageUrl(
        userPtr, out_string, out_size); });
     if (!string.IsNullOrEmpty(urlString)) {
      user.ImageUrl = new Uri(urlString);
     }
     user.UserId = OutParamsToString(delegate(
      byte[] out_string, UIntPtr out_size) {
       return GoogleSignInImpl.GoogleSignIn_GetUserId(
        userPtr, out_string, out_size); });
     return user;
    }
    return null;
   }
  }

  /// <summary>The result status for the last API call.</summary>
  public GoogleSignInStatusCode Status { get {
   return (GoogleSignInStatusCode)
    GoogleSignInImpl.GoogleSignIn_Status(SelfPtr()); } }
 }  // class NativeFuture
}  // namespace Google.Impl

#endif  // UNITY_ANDROID || UNITY_IPHONE
