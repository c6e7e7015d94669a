// Stands in for the maker's library (Chimera): the HTTP verb a web request is sent with.
// Global namespace: the serializer names it unqualified and the client's files reach it without a using.
public enum HttpMethods
{
    UnKnown = 0,
    Get = 1,
    Post = 2,
    Put = 3,
    Delete = 4,
    Crosscall = 5
}
