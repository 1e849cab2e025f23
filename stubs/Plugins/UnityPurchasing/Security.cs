// Stand-in for Unity IAP's receipt validation types (UnityEngine.Purchasing.Security); the client
// names IPurchaseReceipt as a type only.
namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
    }
}
