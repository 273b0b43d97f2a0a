/*
 * Defines two address model types: an identifier that pairs a business id with an integer type
 * code, and an additional address that carries an id, those two identifier parts and a data
 * string. Both compare by value. Equals(object) requires the exact runtime type and then hands off
 * to the typed Equals. The == operators treat two nulls as equal and a single null as unequal.
 * GetHashCode combines the same fields that Equals compares. An address builds its identifier from
 * BusinessId and TypeId on every read, and its enum Type is only a cast view over the stored
 * TypeId.
 */
namespace SylaNex.DataAccess.Model;

using System;

public class AdditionalAddressIdentifier : IEquatable<AdditionalAddressIdentifier>
{
    public string BusinessId { get; set; }
    public int Type { get; set; }

    /// <summary>
    /// The parameterless constructor stays private; Clone uses it together with an object
    /// initializer.
    /// </summary>
    private AdditionalAddressIdentifier()
    {
    }

    public AdditionalAddressIdentifier(string businessId, int type)
    {
        this.BusinessId = businessId;
        this.Type = type;
    }

    /// <summary>
    /// returns a new instance with the same field values
    /// </summary>
    /// <returns>new instance with the same field values</returns>
    public virtual object Clone()
    {
        return new AdditionalAddressIdentifier() { BusinessId = BusinessId, Type = this.Type };
    }

    public override bool Equals(object obj)
    {
        if(obj == null)
            return false;

        if(this == obj)
            return true;

        // Exact runtime type match, so an instance of a derived type never equals a base instance
        // even when all fields agree.
        if(obj.GetType() != GetType())
            return false;

        AdditionalAddressIdentifier instance = (AdditionalAddressIdentifier)obj;
        return Equals(instance);
    }

    public  static bool operator ==(AdditionalAddressIdentifier dsi1, AdditionalAddressIdentifier dsi2)
    {
        // The same reference, including two nulls, is equal, and a single null is unequal;
        // otherwise the typed Equals decides.
        if(ReferenceEquals(dsi1, dsi2))
            return true;

        if(ReferenceEquals(dsi1, null))
            return false;

        if(ReferenceEquals(dsi2, null))
            return false;

        return dsi1.Equals(dsi2);
    }

    public static bool operator !=(AdditionalAddressIdentifier dsi1, AdditionalAddressIdentifier dsi2)
    {
        return !(dsi1 == dsi2);
    }

    public override string ToString()
    {
        // For example, business id "A7" with type 2 prints "A7 / 2".
        return $"{this.BusinessId} / {this.Type}";
    }

    public override int GetHashCode()
    {

        return HashCode.Combine(BusinessId, Type);
    }

    #region IEquatable<AdditionalAddressIdentifier> Members

    public bool Equals(AdditionalAddressIdentifier other)
    {
        if(ReferenceEquals(other, null))
            return false;
        else if(ReferenceEquals(this, other))
            return true;
        else
            return this.BusinessId == other.BusinessId && this.Type == other.Type;
    }

    /// <summary>
    /// Valid only when the value is not null, its business id is non-empty and its integer Type
    /// names a defined AdditionalAddressesSourceType member; an integer with no matching member
    /// fails.
    /// </summary>
    public static bool IsValid(AdditionalAddressIdentifier value)
    {
        return value != null
            && !string.IsNullOrEmpty(value.BusinessId)
            && Enum.IsDefined(typeof(AdditionalAddressesSourceType), value.Type);
    }


    #endregion
}

public class AdditionalAddress : ICloneable, IEquatable<AdditionalAddress>
{
    /// <summary>
    /// Id starts at -1 until a value is assigned.
    /// </summary>
    private int _id = -1;

    public virtual int Id
    {
        get // Id is required (non nullable)
        {
            return this._id;
        }
        set
        {
            this._id = value;
        }
    }

    /// <summary>
    /// Type ID of additional address
    /// </summary>
    public AdditionalAddressesSourceType Type
    {
        // Type holds no state of its own: reading casts TypeId, so an integer with no named member
        // comes back as an unnamed enum value, and writing stores the integer into TypeId.
        get
        {
            return (AdditionalAddressesSourceType)TypeId;
        }
        set
        {
            TypeId = (int)value;
        }
    }

    /// <summary>
    /// Identifier (business id and type) of additional address
    /// </summary>
    public virtual AdditionalAddressIdentifier AdditionalAddressIdentifier
    {
        get
        {
            // Each read creates a new identifier, so compare results with Equals or == rather than
            // by reference.
            return new AdditionalAddressIdentifier(BusinessId, TypeId);
        }
    }

    /// <summary>
    /// Refers to business id of address in database.
    /// </summary>
    public virtual string BusinessId { get; set; }

    /// <summary>
    /// Type ID of additional address
    /// </summary>
    public virtual int TypeId { get; set; }

    /// <summary>
    /// data of additional address
    /// </summary>
    public virtual string Data { get; set; }

    /// <summary>
    /// returns a new instance with the same field values
    /// </summary>
    /// <returns>new instance with the same field values</returns>
    public virtual object Clone()
    {
        // Assigning Type in the initializer writes TypeId in the copy, so both views match the
        // source.
        return new AdditionalAddress
        {
            Id = this.Id,
            BusinessId = this.BusinessId,
            Type = this.Type,
            Data = this.Data,
        };
    }

    public override bool Equals(object obj)
    {
        if(obj == null)
            return false;

        if(this == obj)
            return true;

        if(obj.GetType() != GetType())
            return false;

        AdditionalAddress instance = (AdditionalAddress)obj;
        return Equals(instance);
    }

    public static bool operator ==(AdditionalAddress dsa1, AdditionalAddress dsa2)
    {
        if(ReferenceEquals(dsa1, dsa2))
            return true;

        if(ReferenceEquals(dsa1, null))
            return false;

        if(ReferenceEquals(dsa2, null))
            return false;

        return dsa1.Equals(dsa2);
    }

    public static bool operator !=(AdditionalAddress dsa1, AdditionalAddress dsa2)
    {
        return !(dsa1 == dsa2);
    }

    public override string ToString()
    {
        // For example, Id 5, business id "A7", type 2 and data "x" give "5 / A7 / 2 / x".
        return $"{this.Id}" + " / " + this.AdditionalAddressIdentifier + " / " + this.Data;
    }

    public override int GetHashCode()
    {
        // Uses the same four values the typed Equals compares, with Type standing in for TypeId,
        // so equal addresses hash alike.
        return HashCode.Combine(_id, BusinessId, Type, Data);

    }

    #region IEquatable<AdditionalAddress> Members

    public bool Equals(AdditionalAddress other)
    {
        if(ReferenceEquals(other, null))
            return false;
        else if(ReferenceEquals(this, other))
            return true;
        else
            return _id == other._id
            && BusinessId == other.BusinessId
            && Type == other.Type
            && Data == other.Data;
    }
    #endregion
}

