/*
 * Defines the contract for turning an enum value into its request parameter text.
 */
using System;

namespace QUATEZO.Services.Providers
{
    public interface IParamValuesProvider
    {
        string Get<T>(T value) where T : Enum;
    }
}
