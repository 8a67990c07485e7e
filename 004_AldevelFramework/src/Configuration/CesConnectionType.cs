/*
 * CES connection kinds numbered from 0 in order: HTTP is 0, HTTPS 1, CMF 2 and MOCK 3.
 */
namespace Aldevel.Framework.Configuration
{
    public enum CesConnectionType
    {
        HTTP,
        HTTPS,
        CMF,
        MOCK
    };
}
