/*
 * Project kinds, numbered from None at 0 to Other at 6.
 */
namespace MobileFitting.Core.BusinessLayer.Utilities
{ 
    public  enum EnumProject
    { 
        None,
        Optic,
        Mall,
        DrugStore,
        Convention,
        Street,
        Other
    }
}
