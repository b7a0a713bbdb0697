namespace FoundationUI.Core.Patterns
{
    /// <summary>
    /// Wraps an object that may be missing. A Maybe is true in a condition only when it is valid.
    /// </summary>
    public class Maybe<T>
    {
        public Maybe(T wrappedObject, bool isValid)
        {
            Object = wrappedObject;
            IsValid = isValid;
        }

        /// <summary>
        /// True when <see cref="Object"/> holds a value.
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// The wrapped object (default when not valid).
        /// </summary>
        public T Object { get; private set; }

        /// <summary>
        /// Same result as MaybeBuilder without WithIsValid(true).
        /// </summary>
        public static Maybe<T> CreateNonValid()
        {
            return new Maybe<T>(default(T), false);
        }

        /// <summary>
        /// This lets callers write if (!maybe) to test validity. A null Maybe also counts as false.
        /// </summary>
        public static implicit operator bool(Maybe<T> maybe)
        {
            return maybe != null && maybe.IsValid;
        }
    }
}
