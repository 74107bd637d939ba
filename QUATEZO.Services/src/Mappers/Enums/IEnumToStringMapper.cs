/*
 * Defines the contract for turning a value of one enum type into a string.
 */
using System;

namespace QUATEZO.Services.Mappers.Enums
{
    public interface IEnumToStringMapper<T> where T : Enum
    {
        string Map(T value);
    }
}
