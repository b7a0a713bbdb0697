/*
 * Ear selection with explicit values: Left 0, Right 1, Both 2, None 3.
 */
namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public enum EnumEarSide
    {
        Left = 0,
        Right = 1,
        Both = 2,
        None = 3
    }
}
