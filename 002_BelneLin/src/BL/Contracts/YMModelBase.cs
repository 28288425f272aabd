/*
 * Base for stored records, giving them an auto-incremented SQLite key that is left out of JSON.
 * Two records count as equal by ID only when both IDs are positive; otherwise they fall back to
 * reference equality.
 */
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;

namespace BelneLin.BL.Contracts
{
    public abstract class YMModelBase : IGalbeliaModel
    {
        [PrimaryKey, AutoIncrement]
        [JsonIgnore]
        public int ID { get; set; }
        public virtual int RecNum { get; set; } = -1;
        public DateTime LastModified { get; set; }
        public bool Synced { get; set; }

        /// <summary>
        /// [Ignore] keeps this derived string out of the SQLite table.
        /// </summary>
        [Ignore]
        public string ClientID => ID.ToString();

        #region IEquatable
        bool IEquatable<IGalbeliaModel>.Equals(IGalbeliaModel other) => Equals(other);
        
        public override bool Equals(object obj)
        {
            if (obj is YMModelBase other)
            {
                return Equals(other);
            }

            // Objects that are not YMModelBase fall back to reference equality.
            return base.Equals(obj);
        }

        private bool Equals(IGalbeliaModel other)
        {
            // Unsaved records (ID 0) never match by ID, so two new objects with ID 0 are equal
            // only if they are the same instance.
            if (other != null && ID > 0 && other.ID > 0)
            {
                return other.ID == ID;
            }

            return base.Equals(other);
        }

        /// <summary>
        /// Only ID feeds the hash, matching the ID-based equality above.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -291562462;
            hashCode = hashCode * -1521134295 + ID.GetHashCode();

            return hashCode;
        }
        #endregion
    }
}
