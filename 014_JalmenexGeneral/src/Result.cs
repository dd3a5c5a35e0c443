namespace Jalmenex.General {
    /// <summary>
    /// The outcome of an operation that can fail: IsSuccess tells which, Value holds what a success gives.
    /// </summary>
    public sealed class Result<T> {
        private Result(bool isSuccess, T value) {
            IsSuccess = isSuccess;
            Value = value;
        }

        public bool IsSuccess { get; }

        public T Value { get; }

        public static Result<T> Success(T value) {
            return new Result<T>(true, value);
        }

        public static Result<T> Failure() {
            return new Result<T>(false, default(T));
        }
    }
}
