/*
 * Stores the hash bytes under "control" as lowercase hex without dashes; bytes 0xAB, 0x01 become
 * "ab01".
 */
using System;


public partial class KPacketLogin
{
	// 附上校验值
	private void ComputeHashControl(string source, byte[] hash)
	{
		this._dataTable["control"] = BitConverter.ToString(hash).Replace("-", "").ToLower();
	}
}
