/*
 * GetDistinguishName returns String.Empty for every pcId, and GetDistinguishNames returns a new,
 * empty dictionary; neither method reads any data.
 */
using System;
using System.Collections.Generic;

namespace OccupationMonitorLib.DataAccess
{
    class ADMapper
    {
        internal string GetDistinguishName(long pcId)
        {
            string dn = String.Empty;

            return dn;
        }

        internal Dictionary<long, string> GetDistinguishNames()
        {
            Dictionary<long, string> dictDn = new Dictionary<long, string>();
            string dn = String.Empty;

            return dictDn;
        }
    }
}
