/*
 * Reporting contract for caught exceptions and custom key/value error details.
 */
using System;

namespace QUATEZO.Base.Logs
{
    public interface ILogger
    {
        void TrackException(Exception ex);
        void TrackCustomKeyException(string key, string value);
    }
}
