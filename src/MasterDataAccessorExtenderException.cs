/*
 * Exception raised by Platform.ThrowException after it logs the message. Both constructors pass
 * the message, and optionally the wrapped inner exception, straight to the PlatformException base.
 */
using System;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Exceptions;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>
    /// MasterDataAccessorExtender で例外が発生した時にスローする例外クラスです。
    /// </summary>
    public class MasterDataAccessorExtenderException : PlatformException
    {
        public MasterDataAccessorExtenderException(string message)
            : base(message)
        {
        }
        public MasterDataAccessorExtenderException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
