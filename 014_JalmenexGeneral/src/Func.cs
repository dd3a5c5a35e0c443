namespace Jalmenex.General
{
    /// <summary>
    /// Represents a method that takes no parameters and returns a value of the type specified by the T parameter. 
    /// </summary>
    /// <typeparam name="T">The return type.</typeparam>
    /// <returns>The return value of the method that this delegate encapsulates.</returns>
    public delegate T Func<T>();

    /// <summary>
    /// Represents a method that takes one parameter and returns a value of the type specified by the TResult parameter. 
    /// </summary>
    /// <typeparam name="T">The type of the parameter of the method that this delegate encapsulates.</typeparam>
    /// <typeparam name="TResult">The return type.</typeparam>
    /// <param name="arg">The parameter of the method that this delegate encapsulates.</param>
    /// <returns>The return value of the method that this delegate encapsulates.</returns>
    public delegate TResult Func<T, TResult>(T arg);

    /// <summary>
    /// Represents a method that takes two parameters and returns a value of the type specified by the TResult parameter. 
    /// </summary>
    /// <typeparam name="TIn1">The type of the first parameter of the method that this delegate encapsulates.</typeparam>
    /// <typeparam name="TIn2">The type of the second parameter of the method that this delegate encapsulates.</typeparam>
    /// <typeparam name="TResult">The return type.</typeparam>
    /// <param name="in1">The first parameter of the method that this delegate encapsulates.</param>
    /// <param name="in2">The second parameter of the method that this delegate encapsulates.</param>
    /// <returns>The return value of the method that this delegate encapsulates.</returns>
    public delegate TResult Func<TIn1, TIn2, TResult>(TIn1 in1, TIn2 in2);

    /// <summary>
    /// Represents a method that takes three parameters and returns a value of the type specified by the TResult parameter.
    /// </summary>
    /// <typeparam name="TIn1">The type of the first parameter of the method that this delegate encapsulates.</typeparam>
    /// <typeparam name="TIn2">The type of the second parameter of the method that this delegate encapsulates.</typeparam>
    /// <typeparam name="TIn3">The type of the third parameter of the method that this delegate encapsulates.</typeparam>
    /// <typeparam name="TResult">The return type.</typeparam>
    /// <param name="in1">The first parameter of the method that this delegate encapsulates.</param>
    /// <param name="in2">The second parameter of the method that this delegate encapsulates.</param>
    /// <param name="in3">The third parameter of the method that this delegate encapsulates.</param>
    /// <returns>The return value of the method that this delegate encapsulates.</returns>
    public delegate TResult Func<TIn1, TIn2, TIn3, TResult>(TIn1 in1, TIn2 in2, TIn3 in3);
}
