// Stand-in for Unity's MissingReferenceException: thrown on use of a destroyed object.
using System;

namespace UnityEngine
{
    public class MissingReferenceException : SystemException
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }
}
