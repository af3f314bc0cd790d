/*
 * Holds a yes/no check on a DateTime and a URL string.
 */
using System;

namespace UpdaterLogic
{
    public interface IUpdateLicenseCheck
    {
        bool CheckLicenseReleaseDate(DateTime date);
        string ShopUrl();
    }
}
