/*
 * Verification packet carrying a whole-second timestamp and an MD5 of that timestamp joined with
 * the account token.
 */
using System;
using System.Collections;


public class KPacketVerification : KNetPacket
{
    public KPacketVerification(Action<int, string> callback) : base()
    {
    }

    public override void GenerateData()
    {
        // Ticks are 100 ns units; after a fixed offset is taken off, dividing by 10,000,000 gives
        // whole seconds.
        long t = (long)((DateTime.UtcNow.Ticks - 621355968000000000)/10000000);
        // The hash input is the number followed by the token: a t of 1700 and a token "abc" give
        // "1700abc".
        this._dataTable = new Hashtable
        {
            {codeKey, "0"},
            {KProtocol.numKey, KUtils.Md5(t + KUser.accountToken)},
            {"task_id", t},
        };
    }
}
