namespace FoundationUI.Core.Patterns
{
    /// <summary>
    /// Builds a <see cref="Maybe{T}"/>; without WithIsValid(true) it builds a non valid one.
    /// </summary>
    public class MaybeBuilder<T>
    {
        private T _wrappedObject;
        private bool _isValid;

        public MaybeBuilder<T> WithWrappedObject(T wrappedObject)
        {
            _wrappedObject = wrappedObject;
            return this;
        }

        public MaybeBuilder<T> WithIsValid(bool isValid)
        {
            _isValid = isValid;
            return this;
        }

        /// <summary>
        /// Validity and object are set independently, so WithIsValid(true) alone yields a valid
        /// Maybe holding default(T).
        /// </summary>
        public Maybe<T> Build()
        {
            return new Maybe<T>(_wrappedObject, _isValid);
        }
    }
}
