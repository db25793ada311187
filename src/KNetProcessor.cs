/*
 * Queue that sends game packets to the server one at a time, moved along by a status machine in
 * Update. AddCommand queues a KNetPacket; in WAIT the head of the queue becomes _sendCommand, is
 * turned into JSON and then Base64, and is posted through KProtocol._HttpPost, which calls back
 * SetWaitStatus on success or SetDisconnectStatus on failure. In RECEIVE the reply appears in
 * KProtocol.wwwText and goes to the packet's receivePacket, or the request times out after
 * Constant.TIMEOUT. With an empty queue in WAIT, a heartbeat goes out every Constant.HEARTBEAT
 * seconds, and on a disconnect the packet in flight goes back to the head of the queue.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;



public class KNetProcessor : MonoBehaviour 
{
	public static KNetProcessor Instance;
	
	// 联网状态
	private enum NetStatus : int
	{
		WAIT,			// N 秒发一个心跳包
		SEND,			// 已经发包了，等待回应
		RECEIVE,		// 正在处理回应包
		RESEND,			// 发送的包中断，需要重发本次发送的包
		DISCONNECTED,	// 超时/连错，需要重发所有队列中的包
    }

    /// <summary>
    /// The WAIT heartbeat needs this flag; it starts false and is set by queuing a command or by
    /// any status change except SEND.
    /// </summary>
    private bool _scheduleRun;
    
    private int _sendCommandIndex;
    
    private	float _beginReceiveTime;
    private float _beginWaitingTime;
    
    private WWW _WWW;

    private NetStatus _netStatus;

    private KNetPacket _sendCommand;
    
	private List<KNetPacket> _netCommands;

    private List<KNetPacket> _sendCommands;

    /// <summary>
    /// True in every status but DISCONNECTED, including the starting WAIT status, since WAIT is the
    /// enum's zero value.
    /// </summary>
    public bool netIsConnected
    {
        get { return this._netStatus != NetStatus.DISCONNECTED; }
    }
    
    private void SetWaitStatus()
    {
        this._scheduleRun = true;
        this._netStatus = NetStatus.WAIT;
        // Restarts the heartbeat timer from now.
        this._beginWaitingTime = Time.time;
    }

    private void SetSendStatus()
    {
        // Clearing the flag keeps the heartbeat from firing while a packet is out.
        this._scheduleRun = false;
        this._netStatus = NetStatus.SEND;
    }

    private void SetReceiveStatus()
    {
        this._scheduleRun = true;
		this._netStatus = NetStatus.RECEIVE;
		// Start time for the RECEIVE timeout.
		this._beginReceiveTime = Time.time;
    }
    
    public void SetResendStatus()
    {
        this._scheduleRun = true;
        this._netStatus = NetStatus.RESEND;
    }

    private void SetDisconnectStatus()
    {
        this._scheduleRun = true;
        this._netStatus = NetStatus.DISCONNECTED;
    }

	// 发送数据
	private void SendPacket(string sendPacket)
    {
		//超时处理
		this.SetReceiveStatus();
        // RECEIVE is set before the coroutine starts, so the timeout runs during the request; the
        // callbacks go through Instance.
        this.StartCoroutine(KProtocol._HttpPost(sendPacket, KNetProcessor.Instance.SetWaitStatus, KNetProcessor.Instance.SetDisconnectStatus));
    }

    private void SendPostPacket(string sendPacket)
    {
        if (this._WWW != null) 
        {
            this._WWW.Dispose();
        }

        byte[] encryptBuffer = KSecurity.Encrypt(sendPacket);

        if(ChannelManager.channelManager.CurrentEnterChannelType == ChannelManager.SDKAttributes.ENTERCHANNEL.kMvn)
			this._WWW = new WWW(KGameConstant.MVN_LOGIN_NETS_INFO[KGameConfig.NET_INDEX], encryptBuffer);
		else
			this._WWW = new WWW(KGameConstant.NETS_INFO[KGameConfig.NET_INDEX], encryptBuffer);

        this.SetSendStatus();
    }

    private void SendPostCommand(KNetPacket command)
    {
        // Builds the envelope {codeKey: net type, encodeKey: data table as JSON} by hand. The net
        // type is read by reflection from a field named _netType on the packet's runtime type.
        string json = "{\"" + KNetPacket.codeKey + "\":" + (int)command.GetType().GetField("_netType").GetValue(command) + ","
            + "\"" + KProtocol.encodeKey + "\":" + KJson.Serialize(command._dataTable) + "}";

        // The JSON is UTF-8 encoded and then Base64 encoded; this same string is reported and
        // sent.
        string encodedJson = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        var customData = new Hashtable(){
                        {"net_type",(int)command.GetType().GetField("_netType").GetValue(command)},
                        {"data", encodedJson}
                        };
        
        // A request_server event carrying the net type and the encoded data is reported before the
        // packet goes out.
        ChannelManager.channelManager.ReportChannelEvent(ChannelManager.customEventKey.request_server, customData);

        this.SendPacket(encodedJson);
    }

    private void ResendPacket()
    {
		if (this._sendCommand == null) 
			return;
		
        this.SendPacket(this._sendCommand._dataTable.ToString());
    }

    private void ResendPostPacket()
    {
		if (this._sendCommand == null) 
			return;
		
        this.SendPostCommand(this._sendCommand);
    }

	public void AddCommand(KNetPacket command)
    {
		// KPacketVerification packets are dropped without being queued.
		if(command is KPacketVerification)
            return;
        // Setting the flag lets WAIT act on the queue.
        this._netCommands.Add(command);
        this._scheduleRun = true;
    }
    
    public void AddCommands(KNetPacket[] commands)
    {
        this._netCommands.AddRange(commands);
        Debug.Log(this._netCommands.Count);
        this._scheduleRun = true;
	}
    
    public void ResendCommand()
    {
        // 调用接口时，Command 已经取出，并且 sendCommand 中有备份
        // 此接口能够重置 NetProcessor 计时，并将后续 Packet 排到 Command 之后
        // 执行完后，将从 PlayCommand 开始执行，并执行 sendCommand（重发包）

        this._netCommands.Insert(0, this._sendCommand);
    }
	
    // Use this for initialization
	private void Awake()
	{
		KNetProcessor.Instance = this;
        // The flag starts false, so there is no heartbeat until a command is queued or a status is
        // set.
        this._scheduleRun = false;
        this._netCommands = new List<KNetPacket>();
        this._sendCommands = new List<KNetPacket>();
	}
    
    // Update is called once per frame
	private void Update()
	{
		switch (this._netStatus)
        {
            // The heartbeat needs the flag, an empty queue and more than HEARTBEAT seconds since
            // the last wait began; otherwise a queued packet is sent.
            case NetStatus.WAIT:
                // 心跳
                if (this._scheduleRun && this._netCommands.Count == 0 && Time.time - this._beginWaitingTime > Constant.HEARTBEAT)
                {
                    // With no current packet, the heartbeat's reply is not given to any packet.
                    this._sendCommand = null;
                    this.SendPacket(KJson.Serialize(new Hashtable{
							{KNetPacket.codeKey, "0"},
							{KProtocol.numKey, "10001"},
							{KProtocol.encodeKey, null}}));
                }
                else if (this._netCommands.Count > 0)
                {
                    // SEND lasts only for this call, because SendPacket switches to RECEIVE right
                    // after.
                    SetSendStatus();
                    this._sendCommand = this._netCommands[0];
					// Remove takes out the first occurrence, which is the head just read.
					this._netCommands.Remove(this._sendCommand);
					
					//上报日志
					KLog.Log("KNetprocessor: " + KJson.Serialize(this._sendCommand._dataTable) + "   ");
                    
                    this.SendPostCommand(this._sendCommand);
                }
                break;
            case NetStatus.SEND:
                break;
            // The timeout counts only while no reply text has arrived.
            case NetStatus.RECEIVE:
				// 未接受到返回数据并且已经超过设定的延时时间断开链接;

				if (KProtocol.wwwText == null && Time.time - this._beginReceiveTime > Constant.TIMEOUT)
				{
					SetDisconnectStatus();
				}
				else {
					// A reply is handed over only when it is non-null and non-empty; an empty
					// string neither times out nor goes to the packet. Leaving RECEIVE is left to
					// _HttpPost's callbacks.
					if (KProtocol.wwwText != null && KProtocol.wwwText != "") 
					{
						string text = KProtocol.wwwText;
						// Cleared before delivery so the same reply is never handed over twice.
						KProtocol.wwwText = null;
						if (this._sendCommand != null)
							this._sendCommand.receivePacket = text;
					}
				}

                break;

            case NetStatus.RESEND:
                // With no packet to resend the status goes back to WAIT; ResendPostPacket then
                // returns without doing anything.
                if (this._sendCommand == null)
                    SetWaitStatus();
                // A resend goes through the whole envelope and encoding again, which switches to
                // RECEIVE.
                this.ResendPostPacket();
                break;

            case NetStatus.DISCONNECTED:
                // 并发2个以上发包，中途要转网络，否则不要调用此接口
                // 重发当前包，将剩余包插在此包之后
                // 不需要关闭窗口，因为可能是断网 或 api问题（域名都解析不了）
                if (this._sendCommand == null)
                {
                    SetWaitStatus();
                    break;
                }
                // The old error is cleared before the packet is queued again.
                this._sendCommand.receiveError = null;
                // Rebuilds the queue with the failed packet first: packet A in flight with B and C
                // waiting gives A, B, C, using _sendCommands only as scratch.
                this._sendCommands.Add(this._sendCommand);
				
				KLog.Log("DISCONNECTED");
				
                foreach (var packet in this._netCommands) 
                {
                    this._sendCommands.Add(packet);
                }

                this._netCommands.Clear();

                foreach (var packet in this._sendCommands) 
                {
                    this._netCommands.Add(packet);
                }

                this._sendCommands.Clear();
                
                // Back in WAIT, the next Update sends the failed packet again.
                SetWaitStatus();
                break;
		}
	}
}
