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

        public IEnumerable<string> Errors { get; private set; } = new string[0];

        public static Result<T> Success(T value) {
            return new Result<T>(true, value);
        }

        public static Result<T> Failure(params string[] errors) {
            return new Result<T>(false, default(T)) { Errors = errors };
        }
    }
}
