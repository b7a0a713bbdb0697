using Basic.Core.BusinessLayer.DBManager;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The cloud id (Guid) of a deleted document, kept until the deletion is synced (table DeletedDocument).
    /// </summary>
    public class DeletedDocument : GuidBase
    {
    }
}
