/*
 * Publishes the protocol version as compile-time constants, so referencing code embeds 1.0 when
 * compiled.
 */
namespace FBE.dot
{
    public static class ProtocolVersion
    {
        public const int Major = 1;
        public const int Minor = 0;
    }
}
