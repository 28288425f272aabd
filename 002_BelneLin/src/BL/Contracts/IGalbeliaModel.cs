/*
 * Defines the fields every synced record shares: key, record number, modification time and sync
 * flag, plus equality between records.
 */
using System;

namespace BelneLin.BL.Contracts
{
    public interface IGalbeliaModel: IEquatable<IGalbeliaModel>
    {
        int ID { get; set; }
        int RecNum { get; set; }
        DateTime LastModified { get; set; }
        bool Synced { get; set; }
    }
}
