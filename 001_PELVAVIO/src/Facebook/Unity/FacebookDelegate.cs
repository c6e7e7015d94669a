namespace Facebook.Unity
{
    /// <summary>
    /// A Facebook delegate that will be called when a response to an async method
    /// is returned. It takes the form "void MyFunction(THResult result);" where
    /// TH indicates the type of IResult that the call handler returns.
    /// </summary>
    /// <param name='result'>
    /// Result. This is depenedent upon the async call made as each async call should have it's
    /// own derived IResult class. Said class will store the response from Facebook's servers.
    /// </param>
    /// <typeparam name='T'>Any type deriving from IResult.</typeparam>
    public delegate void FacebookDelegate<in T>(T result) where T : IResult;
}
