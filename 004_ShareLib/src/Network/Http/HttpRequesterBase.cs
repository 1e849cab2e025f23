/*
 * Sends an asynchronous POST with HttpWebRequest and reports the outcome through one callback that
 * takes a ResponseState and a string. RequestPost only builds a RequesterObject handle. The caller
 * must call Start, which opens the request stream, writes the body bytes and then begins reading
 * the response. Each of these steps runs in a static callback that locks the same object the
 * handle's members use. WebException statuses are mapped to ResponseState, other exceptions become
 * UnknownException, and the callback receives the exception message.
 */
using System;
using System.IO;
using System.Net;

namespace ShareLib.Network.Http {
  public class HttpRequesterBase {
    public const string METHOD_GET = "GET";
    public const string METHOD_POST = "POST";

    public const string CONTENTS_TYPE_PLAIN_TEXT = "";
    public const string CONTENTS_TYPE_JSON = "application/json; charset=UTF-8";
    public const string CONTENTS_TYPE_APPLICATION_URL_ENCODED = "application/x-www-form-urlencoded; charset=UTF-8";

    /// <summary>
    /// Values 0 to 20 match WebExceptionStatus names one for one, so the conversion below is a
    /// plain name match. The last two members take 21 and 22 implicitly, so inserting a value
    /// before them would renumber them.
    /// </summary>
    public enum ResponseState {
      Success = 0,
      NameResolutionFailure = 1,
      ConnectFailure = 2,
      ReceiveFailure = 3,
      SendFailure = 4,
      PipelineFailure = 5,
      RequestCanceled = 6,
      ProtocolError = 7,
      ConnectionClosed = 8,
      TrustFailure= 9,
      SecureChannelFailure = 10,
      ServerProtocolViolation =11,
      KeepAliveFailure = 12,
      Pending = 13,
      Timeout = 14,
      ProxyNameResolutionFailure = 15,
      UnknownError = 16,
      MessageLengthLimitExceeded = 17,
      CacheEntryNotFound = 18,
      RequestProhibitedByCachePolicy = 19,
      RequestProhibitedByProxy = 20,
      /// <summary>
      /// Reported for exceptions that are not WebException, together with their message.
      /// </summary>
      UnknownException,
      /// <summary>
      /// Returned only by the conversion, when a WebExceptionStatus has no matching case.
      /// </summary>
      UnIdentifiedError
    }

    /// <summary>
    /// Returns true for every state with a WebExceptionStatus counterpart, Success included. Only
    /// UnknownException and UnIdentifiedError, which this code produces itself, give false.
    /// </summary>
    public static bool IsWebExceptionStatus(ResponseState state) {
      switch (state) {
        case ResponseState.Success:
        case ResponseState.NameResolutionFailure:
        case ResponseState.ConnectFailure:
        case ResponseState.ReceiveFailure:
        case ResponseState.SendFailure:
        case ResponseState.PipelineFailure:
        case ResponseState.RequestCanceled:
        case ResponseState.ProtocolError:
        case ResponseState.ConnectionClosed:
        case ResponseState.TrustFailure:
        case ResponseState.SecureChannelFailure:
        case ResponseState.ServerProtocolViolation:
        case ResponseState.KeepAliveFailure:
        case ResponseState.Pending:
        case ResponseState.Timeout:
        case ResponseState.ProxyNameResolutionFailure:
        case ResponseState.UnknownError:
        case ResponseState.MessageLengthLimitExceeded:
        case ResponseState.CacheEntryNotFound:
        case ResponseState.RequestProhibitedByCachePolicy:
        case ResponseState.RequestProhibitedByProxy:
          return true;
      }
      return false;
    }

    /// <summary>
    /// Any status not listed falls through to UnIdentifiedError instead of throwing. Callers
    /// therefore always get a value, even for WebExceptionStatus members added later.
    /// </summary>
    public static ResponseState ConvertWebExceptionStatusToResponseState(WebExceptionStatus state) {
      switch (state) {
        case WebExceptionStatus.Success:
          return ResponseState.Success;
        case WebExceptionStatus.NameResolutionFailure:
          return ResponseState.NameResolutionFailure;
        case WebExceptionStatus.ConnectFailure:
          return ResponseState.ConnectFailure;
        case WebExceptionStatus.ReceiveFailure:
          return ResponseState.ReceiveFailure;
        case WebExceptionStatus.SendFailure:
          return ResponseState.SendFailure;
        case WebExceptionStatus.PipelineFailure:
          return ResponseState.PipelineFailure;
        case WebExceptionStatus.RequestCanceled:
          return ResponseState.RequestCanceled;
        case WebExceptionStatus.ProtocolError:
          return ResponseState.ProtocolError;
        case WebExceptionStatus.ConnectionClosed:
          return ResponseState.ConnectionClosed;
        case WebExceptionStatus.TrustFailure:
          return ResponseState.TrustFailure;
        case WebExceptionStatus.SecureChannelFailure:
          return ResponseState.SecureChannelFailure;
        case WebExceptionStatus.ServerProtocolViolation:
          return ResponseState.ServerProtocolViolation;
        case WebExceptionStatus.KeepAliveFailure:
          return ResponseState.KeepAliveFailure;
        case WebExceptionStatus.Pending:
          return ResponseState.Pending;
        case WebExceptionStatus.Timeout:
          return ResponseState.Timeout;
        case WebExceptionStatus.ProxyNameResolutionFailure:
          return ResponseState.ProxyNameResolutionFailure;
        case WebExceptionStatus.UnknownError:
          return ResponseState.UnknownError;
        case WebExceptionStatus.MessageLengthLimitExceeded:
          return ResponseState.MessageLengthLimitExceeded;
        case WebExceptionStatus.CacheEntryNotFound:
          return ResponseState.CacheEntryNotFound;
        case WebExceptionStatus.RequestProhibitedByCachePolicy:
          return ResponseState.RequestProhibitedByCachePolicy;
        case WebExceptionStatus.RequestProhibitedByProxy:
          return ResponseState.RequestProhibitedByProxy;
      }
      return ResponseState.UnIdentifiedError;
    }

    /// <summary>
    /// Only constructs the handle; nothing is sent until Start is called on it. If construction
    /// throws, the callback receives UnknownException with the message and null is returned, so
    /// callers must check the result before starting.
    /// </summary>
    public static IRequesterHandle RequestPost(string url, string contentTypes, byte[] parammeters, Action<ResponseState, string> responseCallback,TimeSpan timeOut) {
      RequesterObject requester;
      try {
        requester = RequesterObject.Create(url, contentTypes, parammeters, responseCallback);
        return requester;
      }
      catch (System.Exception e) {
        responseCallback.Invoke(ResponseState.UnknownException, e.Message);
      }
      return null;
    }

    /// <summary>
    /// Start gives false only while a request is already running, and Abort gives true only if one
    /// was. IsWaiting stays true from Start until the callback chain ends or is aborted.
    /// </summary>
    public interface IRequesterHandle {
      bool Start();
      bool Abort();
      bool IsWaiting { get; }
      bool IsSuccess { get; }
    }
    private class RequesterObject : IRequesterHandle {
      /// <summary>
      /// Created anew by each Start, so a finished handle can be started again. It is null until
      /// the first Start.
      /// </summary>
      private HttpWebRequest requester;

      private readonly byte[] parammeter;
      private readonly Action<ResponseState, string> responseCallback;

      private readonly string url;
      private readonly string contentType;
      /// <summary>
      /// Set to false by the constructor, so as constructed Start takes the POST branch.
      /// </summary>
      private bool isGet;

      /// <summary>
      /// Keeps a second Start from overlapping a running one. Every terminal path of the callbacks
      /// clears it, and so does Abort.
      /// </summary>
      private bool isWorking;
      private bool isSuccess;

      /// <summary>
      /// Shared by Start, Abort, both properties and both async callbacks, so state changes and
      /// callback invocations never interleave.
      /// </summary>
      private object lockObject;

      /// <summary>
      /// Returns true even when creating the request failed and the error was already reported
      /// through the callback. For example, a first Start on a new handle returns true, and a
      /// second Start before completion returns false. The lock is reentrant, so a Begin call that
      /// completes synchronously on this thread can take it again inside its callback.
      /// </summary>
      public bool Start() {
        lock (lockObject) {
          if (isWorking)
            return false;
          try {
            requester = (HttpWebRequest)WebRequest.Create(url);
            requester.ContentType = contentType;
            // Set before the Begin call so the chain counts as running once a callback is queued.
            // The catch blocks reset it when the Begin call itself throws.
            isWorking = true;
            if (!isGet) {
              requester.Method = METHOD_POST;
              requester.BeginGetRequestStream(GetRequestStreamCallback, this);
            }
            else {
              requester.Method = METHOD_GET;
              requester.BeginGetResponse(GetResponseCallback, this);
            }
          }
          catch (WebException e) {
            this.responseCallback.Invoke(ConvertWebExceptionStatusToResponseState(e.Status), e.Message);
            isWorking = false;
          }
          catch (System.Exception e) {
            responseCallback.Invoke(ResponseState.UnknownException, e.Message);
            isWorking = false;
          }
        }
        return true;
      }

      /// <summary>
      /// isWorking is cleared first so IsWaiting reads false at once. The pending callback still
      /// runs afterwards, reports through responseCallback and clears the flag again.
      /// </summary>
      public bool Abort() {
        lock (lockObject) {
          if (isWorking) {
            this.isWorking = false;
            // .NET's Abort cancels a pending request stream (reporting RequestCanceled) and then
            // can throw NullReferenceException; the request is cancelled either way.
            try { requester.Abort(); }
            catch (NullReferenceException) { }
            return true;
          }
          else
            return false;
        }
      }

      public bool IsWaiting {
        get {
          lock (lockObject) {
            return isWorking;
          }
        }
      }

      public bool IsSuccess {
        get {
          lock (lockObject) {
            return isSuccess;
          }
        }
      }

      /// <summary>
      /// The only way to build a handle, since the constructor is private. The arguments are stored
      /// without checks.
      /// </summary>
      public static RequesterObject Create(string url, string contentType, byte[] parammeter, Action<ResponseState, string> responseCallback) {
        var requester = new RequesterObject(url, contentType, parammeter, responseCallback);
        return requester;
      }

      private RequesterObject(string url, string contentType, byte[] parammeter, Action<ResponseState, string> responseCallback) {
        this.url = url;
        this.contentType = contentType;
        this.isGet = false;

        this.requester = null;
        this.parammeter = parammeter;
        this.responseCallback = responseCallback;
        this.isWorking = false;
        isSuccess = false;
        lockObject = new object();
      }

      /// <summary>
      /// First step of the POST chain. It ends the stream request, writes the whole body array and
      /// closes the stream, and only then requests the response, because the body must be complete
      /// first. Any failure reports once and clears isWorking, which ends the chain. For example, a
      /// null body makes parammeter.Length throw, and that is reported as UnknownException.
      /// </summary>
      private static void GetRequestStreamCallback(IAsyncResult asyncResult) {
        RequesterObject requester = asyncResult.AsyncState as RequesterObject;
        lock (requester.lockObject) {
          try {
            using (Stream stream = requester.requester.EndGetRequestStream(asyncResult)) {
              stream.Write(requester.parammeter, 0, requester.parammeter.Length);
              stream.Close();
            }
            requester.requester.BeginGetResponse(GetResponseCallback, requester);
          }
          catch (NotImplementedException e) {
            requester.responseCallback.Invoke(ResponseState.UnknownException, e.Message);
            requester.isWorking = false;
          }
          catch (WebException e) {
            requester.responseCallback.Invoke(ConvertWebExceptionStatusToResponseState(e.Status), e.Message);
            requester.isWorking = false;
          }
          catch (System.Exception e) {
            requester.responseCallback.Invoke(ResponseState.UnknownException, e.Message);
            requester.isWorking = false;
          }
        }
      }

      /// <summary>
      /// Final step. It reads the whole body as text and passes it with Success, then sets
      /// isWorking false and isSuccess true. The callback runs while the lock is held and before
      /// the flags change, so a read of IsWaiting on the same thread still sees true. If the
      /// callback itself throws, the general catch invokes it a second time with UnknownException.
      /// </summary>
      private static void GetResponseCallback(IAsyncResult asyncResult) {
        RequesterObject requester = asyncResult.AsyncState as RequesterObject;
        lock (requester.lockObject) {
          try {
            using (HttpWebResponse response = requester.requester.EndGetResponse(asyncResult) as HttpWebResponse)
            using (Stream stream = response.GetResponseStream())
            using (StreamReader streamReader = new StreamReader(stream)) {
              string data = streamReader.ReadToEnd();
              requester.responseCallback.Invoke(ResponseState.Success, data);
              requester.isWorking = false;
              requester.isSuccess = true;
              streamReader.Close();
              stream.Close();
              response.Close();
            }
          }
          catch (WebException e) {
            // Non-success HTTP status codes arrive as WebException with ProtocolError. Their
            // response is closed unread, so the callback receives only the exception message, not
            // the server's body.
            if (e.Response != null)
              e.Response.Close();
            requester.responseCallback.Invoke(ConvertWebExceptionStatusToResponseState(e.Status), e.Message);
            requester.isWorking = false;
          }
          catch (System.Exception e) {
            // Catches other failures too. For example, if the response is not an HttpWebResponse,
            // the cast yields null, GetResponseStream throws NullReferenceException, and that is
            // reported as UnknownException.
            requester.responseCallback.Invoke(ResponseState.UnknownException, e.Message);
            requester.isWorking = false;
          }
        }
      }
    }
  }
}
