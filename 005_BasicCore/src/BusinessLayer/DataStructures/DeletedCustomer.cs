using Basic.Core.BusinessLayer.DBManager;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The cloud id (Guid) of a deleted customer, kept until the deletion is synced (table DeletedCustomer).
    /// </summary>
    public class DeletedCustomer : GuidBase
    {
    }
}
