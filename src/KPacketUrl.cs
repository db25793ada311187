/*
 * Request whose data SetUrl supplies: a code of "0" and the given url under numKey.
 */
using System.Collections;


public class KPacketUrl : KNetPacket
{
    public KPacketUrl() : base()
    {
    }

    public void SetUrl(string url)
    {
        // Each call replaces the table, so earlier data is dropped.
        this._dataTable = new Hashtable
        {
            {codeKey, "0"},
            {KProtocol.numKey, url},
        };
    }
}
