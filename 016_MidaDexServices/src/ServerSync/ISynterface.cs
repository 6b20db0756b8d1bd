using System;
using System.Collections.Generic;
using MidaDex.Types;

namespace MidaDex.Services.ServerSync
{
    /// <summary>
    /// Members are single bits so several changes combine, e.g. Host | Port = 0x3.
    /// </summary>
    [Flags]
    public enum ChangedFields
    {
        /// <summary>
        /// No value,
        /// </summary>
        None = 0,

        /// <summary>
        /// Attempt to update the remote machine hostname.
        /// 
        /// Implies <see cref="Port"/> as well.
        /// </summary>
        Host = 0x1,

        /// <summary>
        /// Attempt to update the remote machine port. 
        /// 
        /// Only useful if <see cref="Host"/> is also modified.
        /// </summary>
        Port = 0x2,

        /// <summary>
        /// Attempt to update the remote machine username.
        /// 
        /// Currently does not apply to any server type.
        /// 
        /// Implies <see cref="Password"/> as well.
        /// </summary>
        Username = 0x4,

        /// <summary>
        /// Attempt to update the remote machine password.
        /// 
        /// Currently does not apply to any server type.
        /// 
        /// Only useful if <see cref="Username"/> is also modified.
        /// </summary>
        Password = 0x8,

        /// <summary>
        /// The value is not used by the UM.
        /// </summary>
        ExtraValue = 0x10,

        /// <summary>
        /// Attempt to update the server to the new type.
        /// 
        /// The type must be known to the target machine, otherwise the connection
        /// will likely fail.
        /// </summary>
        ServerTypeID = 0x20,

        /// <summary>
        /// The group ID was updated and the UM would like to know.
        /// </summary>
        GroupID = 0x40,

        /// <summary>
        /// The title of the connection was modified on the UM.
        /// </summary>
        Title = 0x80,

        /// <summary>
        /// The account number of the remote server was modified.
        /// </summary>
        AccountNumber = 0x100
    }

    public interface IDataAccess
    {
        /// <summary>
        /// K is created with new() and filled from each server's extra value string by FromString.
        /// </summary>
        List<Server<K>> ServersGet<K>(long ServerTypeID) where K : IExtraValueDecoder, new();
    }

    public interface IExtraValueDecoder
    {
        /// <summary>
        /// Called on a freshly constructed instance to fill it from the stored extra value.
        /// </summary>
        void FromString(string ExtraValue);
    }
}
