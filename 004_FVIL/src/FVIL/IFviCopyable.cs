namespace FVIL
{
    /// <summary>An object whose contents can be copied from another object.</summary>
    public interface IFviCopyable
    {
        /// <summary>Copies src into this object and returns this object.</summary>
        object CopyFrom(object src);
    }
}
