/*
 * Carries a Status with an optional message, and appends that status to the text ToString
 * produces.
 */
namespace Selnebex.Native.LibFfi
{
    using System;

    internal sealed class StatusException : Exception
    {
        private readonly Status _status;

        public StatusException(Status status, string? message = null) : base(message)
        {
            _status = status;
        }

        internal Status Status => _status;

        public override string ToString() => base.ToString() + $"\n Status: {this.Status}";
    }
}
