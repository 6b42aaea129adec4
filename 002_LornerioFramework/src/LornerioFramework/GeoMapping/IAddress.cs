/*
 * Read-write address, post code, city and country, plus one string from CompleteAddress.
 */
namespace Lornerio.Framework.GeoMapping
{
    internal interface IAddress
    {
        string Address { set; get; }
        string PostCode { set; get; }
        string City { set; get; }
        string Country { set; get; }

        string CompleteAddress();
    }
}
