/*
 * Runs an asynchronous TCP server for WIFI terminals. Start binds and listens, StartAccept and
 * ProcessAccept give each accepted socket a pooled SocketAsyncEventArgs, and ProcessReceive
 * collects a whole message, validates it and passes it to WIFIMonitor. WIFIMonitor acts on the
 * checked command byte: real-time scan records are parsed and stored through insertdata, while
 * query and file-download requests are answered in numbered packets of at most 1000 payload bytes.
 * Those packets are cached per terminal in UDPSocketInfos, indexed by the last dotted number of
 * the client's address, so a repeated request gets the same bytes again. Each reply re-arms the
 * receive on the same args in ProcessSend, so every connection follows a strict receive-then-reply
 * cycle.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using DBAccess.EAI;
using System.Threading;
using System.Windows.Forms;
using Entity.STK;
using Boundary.BRATANIA;
using Entity;
using Control;
using System.IO;

namespace Control.STK
{
    /// <summary>
    /// 实时监控TCP相关的操作
    /// </summary>
    sealed class ClsWIFITCPControl : ClsWIFIParent
    {
        /// <summary>
        /// Query helper used for stock, lot and bill queries and for building goods files when the
        /// configured system is not X7, SUPERWIFI or 787.
        /// </summary>
        private ClsDataQueryControl obj767DataQueryControl = new ClsDataQueryControl();
        /// <summary>
        /// Query helper used for the default stock query and for building goods, base and bill
        /// download files.
        /// </summary>
        private Cls787DataQueryControl objDataQueryControl = new Cls787DataQueryControl();
        /// <summary>
        /// Scan-record updater used only when the system is "767" and the customer is "X7LOT"; in
        /// every other setup insertdata calls ClsX7ScanDataControl.updateX7.
        /// </summary>
        private ClsScanDataControl obj767Control = new ClsScanDataControl();

        // 用于监听socket的对象，初始化tcp服务端socket
        private Socket listenSocket;

        // 设置为监听状态,设置缓冲区大小
        private int bufferSize;

        // 监听到的客户端个数
        private int numConnectedSockets;

        // 监听的客户端数量限制
        private int numConnections;

        /// <summary>
        /// Holds the numConnections receive/send contexts made in the constructor. ProcessAccept
        /// hands them out per remote endpoint, CloseClientSocket returns them, and Stop clears them
        /// all.
        /// </summary>
        private IoContextPool ioContextPool;
        /// <summary>
        /// Static, so every instance shares it. Start takes it after the first accept is posted and
        /// Stop releases it, so Start and Stop must be paired.
        /// </summary>
        private static Mutex mutex = new Mutex();
        /// <summary>
        /// Cleared first in Stop. Every receive, accept and send path checks it, so no new socket
        /// operation is posted once shutdown begins.
        /// </summary>
        private bool runflag;

        /// <summary>
        /// 启动监听服务器
        /// </summary>
        /// <param name="SocketIP"></param>
        /// <param name="port"></param>
        internal void Start(IPAddress SocketIP, int port)
        {
            // The endpoint supplies the address family and port. For IPv6 only the port is used
            // further down.
            IPEndPoint localEndPoint = new IPEndPoint(SocketIP, port);

            // The listener is created from the address family of the given address, so an IPv6
            // address gives an IPv6 socket that the branch below turns into a dual-mode one.
            listenSocket = new Socket(localEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            // The same bufferSize that sizes each pooled context buffer is used for the listener's
            // kernel buffers. Accepted sockets inherit these values.
            listenSocket.ReceiveBufferSize = bufferSize;
            listenSocket.SendBufferSize = bufferSize;

            // With IPv6Only switched off and the socket bound to IPv6Any, one listener accepts
            // both IPv6 and IPv4 clients on the port. IPv4 clients then show up as
            // "::ffff:"-mapped addresses, which ProcessReceive and ProcessAccept allow for.
            if (localEndPoint.AddressFamily == AddressFamily.InterNetworkV6)
            {
                listenSocket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.IPv6Only, false);
                listenSocket.Bind(new IPEndPoint(IPAddress.IPv6Any, localEndPoint.Port));
            }
            else
            {
                // An IPv4 address is bound exactly as given, so only that interface is served.
                listenSocket.Bind(localEndPoint);
            }

            // 开始监听
            listenSocket.Listen(this.numConnections);

            // Must be set before StartAccept, because StartAccept returns at once while the flag
            // is false and no accept would ever be posted.
            runflag = true;

            //异步监听连接
            this.StartAccept(null);

            // Taken only after the accept loop is running. Because the mutex is static, a second
            // Start on any instance waits here until Stop releases it.
            mutex.WaitOne();
        }

        /// <summary>
        /// Shuts the server down in an order that keeps callbacks from re-arming: the flag is
        /// cleared, the listener closed, the mutex released, and then every pooled context is
        /// detached and freed.
        /// </summary>
        internal void Stop()
        {
            // Cleared before anything is closed, so completions that fire while closing see it
            // false and return instead of posting a new receive, send or accept.
            runflag = false;
            if (listenSocket != null)
            {
                try
                {
                    // Closing the listener makes any pending AcceptAsync complete with an error.
                    // Exceptions from closing are swallowed so the rest of the cleanup still runs.
                    listenSocket.Close();
                }
                catch (Exception)
                {

                }
            }
            // Releases the mutex Start took, letting a later Start go ahead.
            mutex.ReleaseMutex();

            numConnectedSockets = 0;
            // Each context was subscribed to OnIOCompleted in the constructor. Unsubscribing
            // before freeing means a late completion on a freed context no longer reaches
            // ProcessReceive or ProcessSend.
            for (int i = 0; i < numConnections; i++)
            {
                ioContextPool.getContext(i).Completed -= new EventHandler<SocketAsyncEventArgs>(OnIOCompleted);
                ioContextPool.FreeContext(i, string.Empty);
            }

            // After clear the pool is empty. Calling Start again on this instance would need
            // contexts that only the constructor adds.
            ioContextPool.clear();
            numConnectedSockets = 0;

            // Inherited reset of the display and counter data, done last once no socket work can
            // still touch it.
            CrearData();
        }

        /// <summary>
        /// 获取主监听的socket对象
        /// </summary>
        public Socket uselistener
        {
            get { return this.listenSocket; }
        }

        /// <summary>
        /// numConnections sets both the listen backlog and the number of pooled contexts, that is,
        /// how many clients can be served at once. bufferSize is the largest message one receive
        /// can collect.
        /// </summary>
        internal ClsWIFITCPControl(int numConnections, int bufferSize)
        {
            numConnectedSockets = 0;

            this.numConnections = numConnections;
            this.bufferSize = bufferSize;
            this.ioContextPool = new IoContextPool(numConnections);

            // Every context gets its own buffer of bufferSize bytes and is wired to OnIOCompleted
            // once here. For example, 10 connections with a 4096-byte buffer allocate 10 separate
            // 4096-byte arrays up front, and the receive path never allocates a buffer.
            for (int i = 0; i < this.numConnections; i++)
            {
                SocketAsyncEventArgs ioContext = new SocketAsyncEventArgs();
                ioContext.Completed += new EventHandler<SocketAsyncEventArgs>(OnIOCompleted);

                ioContext.SetBuffer(new byte[this.bufferSize], 0, this.bufferSize);

                this.ioContextPool.Add(ioContext);
            }

            // Registers this instance with ClsWIFIDataControl, presumably so that class can reach
            // this server's shared state. This happens when the server is constructed, before
            // Start.
            ClsWIFIDataControl.setWIFIParent(this);
        }

        /// <summary>
        /// Single completion handler for all pooled contexts. Accept completions use separate args
        /// wired to OnAcceptCompleted, so any operation other than receive or send reaching here
        /// throws.
        /// </summary>
        void OnIOCompleted(object sender, SocketAsyncEventArgs e)
        {
            switch (e.LastOperation)
            {
                case SocketAsyncOperation.Receive:
                    ProcessReceive(e);
                    break;
                case SocketAsyncOperation.Send:
                    ProcessSend(e);
                    break;
                default:
                    throw new ArgumentException("The last operation completed on the socket was not a receive or send");
            }
        }

        /// <summary>
        /// 解析从socket中接收到的数据
        /// </summary>
        /// <param name="e"></param>
        private void ProcessReceive(SocketAsyncEventArgs e)
        {
            // Once Stop has run, completed receives are dropped without posting another operation,
            // which ends that connection's cycle.
            if (!runflag) return;
            // Zero bytes transferred means the peer closed the connection, handled at the bottom
            // by closing the client and freeing its context.
            if (e.BytesTransferred > 0)
            {
                if (e.SocketError == SocketError.Success)
                {
                    // UserToken is the accepted client socket, stored there by ProcessAccept.
                    Socket s = (Socket)e.UserToken;

                    // A message is handled only when nothing more is waiting on the socket. If
                    // more bytes are pending, the else branch moves the receive window forward so
                    // the next read lands after the bytes already held.
                    if (s.Available == 0)
                    {
                        try
                        {
                            string source = s.RemoteEndPoint.ToString();
                            int endippos = 0;
                            int recvcount = 0;
                            int nPackSerial = 0;
                            // The terminal number is the last dotted number of the remote
                            // endpoint. For "a.b.c.23:5000" the text after the last '.' is
                            // "23:5000", the part before ':' is "23", and endippos is 23. For a
                            // mapped IPv6 endpoint "[::ffff:a.b.c.23]:5000" the same steps give
                            // "23]", which TrimEnd turns into "23".
                            string uname = source.Substring(source.LastIndexOf(".") + 1);

                            uname = uname.Substring(0, uname.IndexOf(":")).TrimEnd(']');

                            // int.Parse throws on an endpoint that does not end in a dotted
                            // number. The catch below then logs it and closes the client.
                            endippos = int.Parse(uname);
                            recvcount = 0;
                            nPackSerial = 0;

                            // The total collected length counts from the start of the buffer,
                            // because appended reads leave Offset at the end of the earlier data.
                            // For example, a first read of 100 bytes followed by one of 60 at
                            // offset 100 gives 160.
                            int nBytesCount = e.Offset + e.BytesTransferred;
                            // When the buffer has room, the collected bytes are copied again
                            // straight after themselves and the window is set over both copies.
                            // Otherwise the window covers just the collected bytes. This window is
                            // what the SendAsync further down sends.
                            if (nBytesCount * 2 <= e.Buffer.Length)
                            {
                                Array.Copy(e.Buffer, 0, e.Buffer, nBytesCount, nBytesCount);
                                e.SetBuffer(0, nBytesCount * 2);
                            }
                            else
                            {
                                e.SetBuffer(0, nBytesCount);
                            }

                            // The per-terminal work buffer is grown only when too small, with at
                            // least 2048 bytes. It is reused across messages, so bytes beyond
                            // nBytesCount may be left over from earlier messages.
                            if (UDPSocketInfos[endippos].wifivalues == null
                                || UDPSocketInfos[endippos].wifivalues.Length < nBytesCount)
                            {
                                UDPSocketInfos[endippos].wifivalues = new byte[Math.Max(2048, nBytesCount)];
                            }

                            Array.Copy(e.Buffer, 0, UDPSocketInfos[endippos].wifivalues, 0, nBytesCount);
                            if (ClsGlobal.isDevelop)
                            {
                                 ShowThreadInfo("POSID:" + uname + " 接收:" + nBytesCount.ToString() + " 内容:" + ClsBitDataControl.GetAsciiString(UDPSocketInfos[endippos].wifivalues, nBytesCount));
                            }
                            int check_result = 0;
                            int pkgsn = 0;
                            // CheckWIFIData validates the frame. It returns the command byte used
                            // as the switch value in WIFIMonitor, and fills in the record count,
                            // the packet serial and pkgsn.
                            check_result = ClsWIFIRealTimeControl.CheckWIFIData(UDPSocketInfos[endippos].wifivalues, nBytesCount,
                                ref recvcount, ref nPackSerial, ref pkgsn);

                            // The results 254 and 245 reject the frame. No reply is sent; the
                            // window is reset to the whole buffer and a fresh receive is posted,
                            // so the client can send again on the same connection.
                            if (check_result == 254
                                || check_result == 245)
                            {
                                if (ClsGlobal.isDevelop)
                                {
                                     ShowThreadInfo("验证失败");
                                }
                                e.SetBuffer(0, this.bufferSize);
                                if (!s.ReceiveAsync(e))
                                {
                                    // A receive that completes synchronously raises no Completed
                                    // event, so it must be processed inline here.
                                    this.ProcessReceive(e);
                                }
                                return;
                            }
                            if (ClsGlobal.isDevelop)
                            {
                                ShowThreadInfo("POSID:" + uname + " nDataLength:" + recvcount.ToString() + " nPackSerial:" + nPackSerial.ToString());
                            }
                            // check_result is narrowed to a byte and passed as the command.
                            // WIFIMonitor sends its own replies through ClsWIFIDataControl using
                            // the socket s.
                            WIFIMonitor(s, UDPSocketInfos[endippos].wifivalues, nBytesCount, (byte)check_result, recvcount, nPackSerial, endippos);
                        }
                        catch (Exception ex)
                        {
                            // Any failure while handling the message, including a bad terminal
                            // number or an index outside UDPSocketInfos, ends that connection and
                            // frees its context.
                            ClsFormInfo.LogError(ex);
                            this.ShowThreadInfo("process error!");
                            CloseClientSocket(s, e);
                            return;
                        }
                        // Checked again after the possibly long WIFIMonitor call, because Stop may
                        // have run in the meantime.
                        if (!runflag)
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                this.ShowThreadInfo("服务已关闭，不能再发送。");
                            }
                            return;
                        }
                        // Posts a send over the window set above. Its completion in ProcessSend
                        // re-arms the next receive, which keeps this connection's receive-send
                        // cycle going.
                        if (!s.SendAsync(e))
                        {
                            this.ProcessSend(e);
                        }
                    }
                    else
                    {
                        // Appends the next read after the bytes already held. For example, with a
                        // 4096-byte buffer and 100 bytes at offset 0, the new window is offset
                        // 100, length 3996. A message longer than the buffer leaves a zero-length
                        // window.
                        e.SetBuffer(e.Offset + e.BytesTransferred, this.bufferSize - e.Offset - e.BytesTransferred);
                        if (!s.ReceiveAsync(e))
                        {
                            this.ProcessReceive(e);
                        }
                    }
                }
                else
                {
                    this.ProcessError(e);
                }
            }
            else
            {
                // Peer closed the connection or nothing was read.
                this.CloseClientSocket(e);
            }
        }

        /// <summary>
        /// After a reply has gone out, the same args go back to receiving.
        /// </summary>
        private void ProcessSend(SocketAsyncEventArgs e)
        {
            if (e.SocketError == SocketError.Success)
            {
                Socket s = (Socket)e.UserToken;

                // 设置发送数据
                e.SetBuffer(0, this.bufferSize);

                // 投递接收请求
                if (!s.ReceiveAsync(e))
                {
                    // Same synchronous-completion rule as in ProcessReceive. Processing inline
                    // means a fast client can nest several receive and send steps on one thread.
                    this.ProcessReceive(e);
                }
            }
            else
            {
                this.ProcessError(e);
            }
        }

        /// <summary>
        /// Closes the client after a failed receive or send and logs the error code, the endpoint
        /// and the operation.
        /// </summary>
        private void ProcessError(SocketAsyncEventArgs e)
        {
            Socket s = e.UserToken as Socket;
            // Read before CloseClientSocket closes the socket, because reading LocalEndPoint of a
            // closed socket throws ObjectDisposedException. The logged address is therefore this
            // server's side of the connection.
            IPEndPoint localEp = s.LocalEndPoint as IPEndPoint;
            CloseClientSocket(s, e);

            string outStr = string.Format("套接字错误 {0}, IP {1}, 操作 {2}。", (Int32)e.SocketError, localEp, e.LastOperation);
            ShowThreadInfo(outStr);
        }

        /// <summary>
        /// 关闭客户端连接
        /// </summary>
        /// <param name="e"></param>
        private void CloseClientSocket(SocketAsyncEventArgs e)
        {
            // Overload for callers that only have the args; the socket comes from UserToken and
            // may be null, in which case nothing is done.
            Socket s = e.UserToken as Socket;
            CloseClientSocket(s, e);
        }

        /// <summary>
        /// 关闭客户端连接
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void CloseClientSocket(Socket s, SocketAsyncEventArgs e)
        {
            string outStr = "";

            if (s != null)
            {
                // 通过客户端套接字关闭socket
                try
                {
                    // The endpoint text is the key under which ProcessAccept registered the
                    // context. The args' own RemoteEndPoint is tried first and the socket's is
                    // used only if that is null.
                    outStr = (e.RemoteEndPoint ?? s.RemoteEndPoint).ToString();

                    // Shutdown is attempted only on a connected socket. Any exception here or
                    // below is swallowed so the finally still closes the socket.
                    if (s.Connected)
                    {
                        s.Shutdown(SocketShutdown.Both);
                    }
                    // FreeContext is called with index -1 and the endpoint key. The connection
                    // count is lowered only when it reports that a context was actually freed,
                    // which keeps repeated closes of the same client from counting twice.
                    if (ioContextPool.FreeContext(-1, outStr))
                    {
                        Interlocked.Decrement(ref numConnectedSockets);
                    }
                    outStr = string.Format("客户端 {0} 断开, 共有 {1} 个连接 。", outStr, numConnectedSockets);
                    ShowThreadInfo(outStr);
                }
                catch (Exception) { }
                finally
                {
                    // Always closes the socket, even when freeing or logging threw.
                    s.Close();
                }
            }
        }

        /// <summary>
        /// 监听客户端连接回调方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAcceptCompleted(object sender, SocketAsyncEventArgs e)
        {
            this.ProcessAccept(e);
        }

        /// <summary>
        /// Handles one finished accept and always ends by posting the next accept, so the listener
        /// keeps accepting until runflag is cleared.
        /// </summary>
        private void ProcessAccept(SocketAsyncEventArgs e)
        {
            Socket client = e.AcceptSocket;
            // A failed accept or a missing socket is dropped, and accepting goes on with the same
            // args.
            if (e.SocketError != SocketError.Success || client == null)
            {
                if (client != null)
                {
                    client.Close();
                }
                StartAccept(e);
                return;
            }

            string remoteEP = string.Empty;
            string outStr = string.Empty;
            if (client.Connected)
            {
                try
                {
                    SocketAsyncEventArgs sendArgs;

                    remoteEP = client.RemoteEndPoint.ToString();

                    // Looks up whether a context is already held for this exact remote endpoint,
                    // that is, the same address and port.
                    int contextIndex = ioContextPool.getContextIndex(remoteEP);

                    bool isConnection = false;

                    // A known endpoint gets its existing context back and is marked as a
                    // reconnection. Otherwise getContext takes a free context and sets
                    // contextIndex. Both calls use the same method; only isConnection differs.
                    if (contextIndex >= 0)
                    {
                        sendArgs = ioContextPool.getContext(ref contextIndex, remoteEP);
                        isConnection = true;
                    }
                    else
                    {
                        sendArgs = ioContextPool.getContext(ref contextIndex, remoteEP);
                    }

                    // A null context means every pooled context is in use, handled in the else
                    // branch by refusing the client.
                    if (sendArgs != null)
                    {
                        // Only a new context starts a receive. For a known endpoint just the
                        // socket in UserToken is replaced, and the receive already posted on that
                        // context goes on.
                        if (!isConnection)
                        {
                            sendArgs.UserToken = client;
                            sendArgs.RemoteEndPoint = client.RemoteEndPoint;
                            // Each new connection starts reading at offset 0 with the whole
                            // buffer, the starting point ProcessReceive's offset arithmetic relies
                            // on.
                            sendArgs.SetBuffer(0, this.bufferSize);
                            Interlocked.Increment(ref numConnectedSockets);
                            // A synchronous completion is processed inline, as in the other
                            // receive paths.
                            if (!client.ReceiveAsync(sendArgs))
                            {
                                ProcessReceive(sendArgs);
                            }
                        }
                        else
                        {
                            sendArgs.UserToken = client;
                        }

                        outStr = string.Format("客户端 {0} 连入, 共有 {1} 个连接 ， index:{2}。", client.RemoteEndPoint.ToString(), numConnectedSockets, contextIndex);
                        this.ShowThreadInfo(outStr);
                    }
                    else
                    {
                        outStr = string.Format("连接已满，拒绝 {0} 的连接。", client.RemoteEndPoint);
                        this.ShowThreadInfo(outStr);
                        // The refusal text is sent in the system default encoding before the
                        // socket is closed, so the client gets a readable reason.
                        client.Send(Encoding.Default.GetBytes("连接已经达到最大数!"));
                        client.Close();
                    }

                    // With more than one connection, FreeContext frees every other context held
                    // for the same client address but a different endpoint. It returns how many it
                    // freed, and that many are taken off the count.
                    if (numConnectedSockets > 1)
                    {
                        string clientIP = (client.RemoteEndPoint as IPEndPoint).Address.ToString();
                        // Removes the IPv4-mapped prefix the dual-mode listener gives IPv4
                        // clients, so the address matches the plain form. For example,
                        // "::ffff:a.b.c.23" becomes "a.b.c.23".
                        clientIP = clientIP.Replace("::ffff:", "");
                        int freeCount = ioContextPool.FreeContext(remoteEP, clientIP);
                        // The freed count is negated so Interlocked.Add can subtract it
                        // atomically, then negated back for the log. For example, 2 freed lowers 5
                        // connections to 3.
                        freeCount *= -1;
                        Interlocked.Add(ref numConnectedSockets, freeCount);
                        freeCount *= -1;
                        outStr = string.Format(" IP: {0} , 释放{1}个未管理连接，还有{2}个连接。", clientIP, freeCount, numConnectedSockets);
                        this.ShowThreadInfo(outStr);
                    }
                }
                catch (SocketException ex)
                {
                    outStr = string.Format("接收客户端 {0} 数据出错, 异常信息： {1} 。", remoteEP, ex.ToString());
                    ShowThreadInfo(outStr);
                }
                catch (Exception ex)
                {
                    this.ShowThreadInfo("异常：" + ex.ToString());
                }
            }

            //投递下一个连接请求
            StartAccept(e);
        }

        /// <summary>
        /// 投递接受客户端套接字请求
        /// </summary>
        /// <param name="acceptEventArg"></param>
        private void StartAccept(SocketAsyncEventArgs acceptEventArg)
        {
            // Once Stop has cleared the flag, no new accept is posted and the accept loop ends.
            if (!runflag) return;
            if (acceptEventArg == null)
            {
                // Made only on the first call from Start. After that the same args go round the
                // ProcessAccept-StartAccept loop.
                acceptEventArg = new SocketAsyncEventArgs();
                acceptEventArg.Completed += new EventHandler<SocketAsyncEventArgs>(OnAcceptCompleted);
            }
            else
            {
                // AcceptSocket still holds the previous client. It must be cleared, or the next
                // AcceptAsync would try to reuse that connected socket.
                acceptEventArg.AcceptSocket = null;
            }

            // A synchronous accept raises no event. It is handled inline, and ProcessAccept then
            // calls back here.
            if (!listenSocket.AcceptAsync(acceptEventArg))
            {
                this.ProcessAccept(acceptEventArg);
            }
        }

        /// <summary>
        /// Stores one parsed scan record and adds it as a row to listView2. It returns false when
        /// the record is rejected or anything throws; the WIFI receive path ignores that result.
        /// </summary>
        protected override bool insertdata(ClsScanInfo Aobj)
        {
            try
            {
                // Runs on the list view's UI thread. When called from a socket thread it calls
                // itself through Invoke and blocks until the UI thread has finished.
                if (this.listView2.InvokeRequired)
                {
                    this.listView2.Invoke(new ShowCallback(this.insertdata), new object[] { Aobj });
                }
                else
                {
                    // Only origin types 0 to 10 are accepted. In develop mode an out-of-range
                    // record is still logged and processed; otherwise it is rejected.
                    if (Aobj.nOrginType < 0 || Aobj.nOrginType > 10)
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            this.ShowThreadInfo(BRATENO.Properties.Resources.rsIncompleteInfo  + Aobj.cBarcode);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // When the amount is 1 and a suffix length is set, the last defaultNumber
                    // characters of the barcode, after CR and NUL are removed, are taken as the
                    // quantity. For example, with defaultNumber 3, "ABC123007" becomes barcode
                    // "ABC123" with amount 7.
                    if (Aobj.nAmount == 1 && ClsGlobal.defaultNumber > 0 && Aobj.cBarcode.Replace("\r", "").Replace("\0", "").Length > ClsGlobal.defaultNumber)
                    {
                        string tmpstr = Aobj.cBarcode.Replace("\r", "").Replace("\0", "");
                        string tmpbarcode = tmpstr.Substring(0, tmpstr.Length - ClsGlobal.defaultNumber);
                        string tmpamount = tmpstr.Substring(tmpstr.Length - ClsGlobal.defaultNumber, ClsGlobal.defaultNumber);
                        try
                        {
                            Aobj.nAmount = Int16.Parse(tmpamount);
                            Aobj.cBarcode = tmpbarcode;
                        }
                        catch 
                        {
                            // A suffix that is not a number leaves the barcode as it was and keeps
                            // the amount at 1.
                            Aobj.nAmount = 1;
                        }
                    }

                    // The raw remark is kept before the fields are cleaned, because develop mode
                    // shows it in place of the save status.
                    string str = Aobj.cRemark1;
                    // Removes the NUL padding from the fixed-width text fields, skipping fields
                    // that are null.
                    if (Aobj.cStock != null)
                    {
                        Aobj.cStock = Aobj.cStock.Replace("\0", "");
                    }
                    if (Aobj.cComrade != null)
                    {
                        Aobj.cComrade = Aobj.cComrade.Replace("\0", "");
                    }
                    if (Aobj.cBarcode != null)
                    {
                        Aobj.cBarcode = Aobj.cBarcode.Replace("\0", "");
                    }
                    if (Aobj.cBatch != null)
                    {
                        Aobj.cBatch = Aobj.cBatch.Replace("\0", "");
                    }
                    if (Aobj.cSelfID != null)
                    {
                        Aobj.cSelfID = Aobj.cSelfID.Replace("\0", "");
                    }
                    if (Aobj.cProductDate != null)
                    {
                        Aobj.cProductDate = Aobj.cProductDate.Replace("\0", "");
                    }
                    if (Aobj.cExpireDate != null)
                    {
                        Aobj.cExpireDate = Aobj.cExpireDate.Replace("\0", "");
                    }
                    if (Aobj.cMachineNo != null)
                    {
                        Aobj.cMachineNo = Aobj.cMachineNo.Replace("\0", "");
                    }
                    if (Aobj.cBill != null)
                    {
                        Aobj.cBill = Aobj.cBill.Replace("\0", "");
                    }
                    if (Aobj.cMachineNo.Length > 0)
                    {
                        byte[] tmpbyte = Encoding.Default.GetBytes(Aobj.cMachineNo);
                        if (tmpbyte[0] >= 32 || tmpbyte[0] <= 127)
                        {
                            // The machine number is limited to its first 40 bytes in the system
                            // default encoding.
                            Aobj.cMachineNo = Encoding.Default.GetString(tmpbyte, 0, Math.Min(40, tmpbyte.Length));
                        }
                        else
                        {
                            Aobj.cMachineNo = string.Empty;
                        }

                    }

                    // For the "WIFI" system the terminal's origin codes are renumbered: 0 to 3, 1
                    // to 0, 2 stays 2, and 3 to 1. Other values pass through unchanged.
                    if (ClsGlobal.defaultSystemNo.Equals("WIFI"))
                    {
                        switch (Aobj.nOrginType)
                        {
                            case 0://出
                                Aobj.nOrginType = 3;
                                break;
                            case 1://进
                                Aobj.nOrginType = 0;
                                break;
                            case 2://领料
                                Aobj.nOrginType = 2;
                                break;
                            case 3://直发
                                Aobj.nOrginType = 1;
                                break;
                        }
                    }

                    // The same system and customer pair as here also chooses the list-view column
                    // order further down.
                    if (ClsGlobal.defaultSystemNo.Equals("767") && ClsGlobal.defaultCustomer.Equals("X7LOT"))
                    {
                        obj767Control.update(Aobj);
                    }
                    else
                    {
                        ClsX7ScanDataControl.updateX7(Aobj);
                    }

                    string strSaveToDB = string.Empty;
                    bool result = false;
                    int tempflag = -1;
                    // Starts as not used and becomes "Y" only if a save call below reports
                    // success.
                    Aobj.bUseFlag = "N";
                    // With real-time saving on, the record is written both by insertScanInfo and
                    // by insertDB. Otherwise it goes only through insertScanInfo. Return code 0
                    // means saved and 2 means failed; any other code adds no status text and
                    // leaves result as it was.
                    if (ClsGlobal.isInsertDB)//实时保存标志
                    {
                        tempflag = objOPJointControl.insertScanInfo(Aobj);
                        switch (tempflag)
                        {
                            case 0:
                                strSaveToDB += "保存到临时表 ";
                                result = true;
                                break;
                            case 2:
                                strSaveToDB += "保存到临时表失败　";
                                result = false;
                                break;
                        }
                        // The database result overrides the first save's result, so bUseFlag
                        // follows insertDB whenever both are done.
                        tempflag = objOPJointControl.insertDB(Aobj);
                        switch (tempflag)
                        {
                            case 0:
                                strSaveToDB += BRATENO.Properties.CommResource.rsSaveDBSuccess;
                                result = true;
                                break;
                            case 2:
                                strSaveToDB += BRATENO.Properties.CommResource.rsSaveDBFail;
                                result = false;
                                break;
                        }
                    }
                    else
                    {
                        tempflag = objOPJointControl.insertScanInfo(Aobj);
                        switch (tempflag)
                        {
                            case 0:
                                strSaveToDB += "保存到本地 ";
                                result = true;
                                break;
                            case 2:
                                strSaveToDB += "保存到本地失败　";
                                result = false;
                                break;
                        }
                    }

                    if (result)
                    {
                        Aobj.bUseFlag = "Y";
                    }
                    else
                    {
                        Aobj.bUseFlag = "N";
                    }

                    // 模拟光标操作
                    if (ClsGlobal.isOutputCursorKey)//是否输出控制键
                    {
                        string strOut = string.Empty;
                        string separateOut = string.Empty;
                        string betweenOut = string.Empty;

                        Aobj.cBarcode = Aobj.cBarcode.Replace("\r","");

                        // Separator settings are named "CR", ",", ";" or "Tab". Any other value
                        // gives an empty separator, so the repeat counts then add nothing.
                        betweenOut = string.Empty;
                        if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals("CR"))
                        {
                            betweenOut = "\r";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(","))
                        {
                            betweenOut = ",";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(";"))
                        {
                            betweenOut = ";";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals("Tab"))
                        {
                            betweenOut = '\t'.ToString();
                        }
                        separateOut = string.Empty;
                        if (ClsGlobal.defaultBarcodeSeparate.Equals("CR"))
                        {
                            separateOut = "\r";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(","))
                        {
                            separateOut = ",";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(";"))
                        {
                            separateOut = ";";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals("Tab"))
                        {
                            separateOut = '\t'.ToString();
                        }
                        ShowThreadInfo(ClsGlobal.defaultBarcodeBetweenSeparateNum.ToString() + ":" + ClsGlobal.defaultBarcodeSeparateNum.ToString());
                        // Type 0 types barcode, between-separators, amount, then trailing
                        // separators. For example, barcode "A1", one Tab, amount 5 and one CR give
                        // "A1\t5\r". Any other type types only the barcode and trailing
                        // separators.
                        if (ClsGlobal.defaultOutputCursorKeyType == 0)
                        {
                            strOut = Aobj.cBarcode;
                            for (int i = 0; i < ClsGlobal.defaultBarcodeBetweenSeparateNum; i++)
                            {
                                strOut += betweenOut;
                            }
                            strOut += Aobj.nAmount.ToString();
                            for (int i = 0; i < ClsGlobal.defaultBarcodeSeparateNum; i++)
                            {
                                strOut += separateOut;
                            }

                            // The optional pause runs before typing, on the calling thread, which
                            // here is the UI thread.
                            if (ClsGlobal.defaultCursorBlankTime > 0)
                            {
                                Thread.Sleep(ClsGlobal.defaultCursorBlankTime);
                            }

                            clsKeyBoard.SetCharTokeyboard(strOut);
                        }
                        else
                        {
                            strOut = Aobj.cBarcode;
                            for (int i = 0; i < ClsGlobal.defaultBarcodeSeparateNum; i++)
                            {
                                strOut += separateOut;
                            }
                            if (ClsGlobal.defaultCursorBlankTime > 0)
                            {
                                Thread.Sleep(ClsGlobal.defaultCursorBlankTime);
                            }
                            clsKeyBoard.SetCharTokeyboard(strOut);
                        }
                    }

                    // The "no process" text is used when no save step produced a status.
                    if (strSaveToDB.Length == 0)
                    {
                        strSaveToDB = BRATENO.Properties.Resources.rsNoProcess;
                    }

                    // Develop mode replaces the save status with the receive time and the raw
                    // remark kept at the start. Otherwise the status gets the receive time, to the
                    // ten-thousandth of a second, in front of it.
                    if (ClsGlobal.isDevelop)
                    {
                        strSaveToDB = Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss.ffff")
                            + "," + str;
                    }
                    else
                    {
                        strSaveToDB = Aobj.dtReceive.ToString("yyyy-MM-dd HH:mm:ss.ffff")
                        + strSaveToDB;
                    }



                    // The row number is the count of rows before this one, so the first row is 0.
                    int count = this.listView2.Items.Count;
                    ListViewItem temp = null;
                    // The X7LOT layout puts the channel before the status and bill. The other
                    // layout puts it last, so code that reads these rows must use the matching
                    // layout.
                    if (ClsGlobal.defaultSystemNo.Equals("767") && ClsGlobal.defaultCustomer.Equals("X7LOT"))
                    {
                        temp = new ListViewItem(new[] { count.ToString(),Aobj.nType,Aobj.cSelfID, Aobj.cBarcode, Aobj.cBatch, Aobj.nAmount.ToString(), Aobj.nPrice.ToString(), Aobj.nChannel.ToString(), strSaveToDB, Aobj.cBill });
                    }
                    else
                    {
                        temp = new ListViewItem(new[] { count.ToString(), Aobj.nType, Aobj.cSelfID, Aobj.cBarcode, Aobj.cBatch, Aobj.nAmount.ToString(), Aobj.nPrice.ToString(), strSaveToDB, Aobj.cBill, Aobj.nChannel.ToString() });
                    }

                    listView2.Items.Add(temp);

                    if (ClsGlobal.isDevelop)
                    {
                        ClsFormInfo.LogInfo(Aobj.nType+":"+Aobj.cBill+":"+Aobj.cSelfID+":"+Aobj.cBarcode+":" + Aobj.nAmount.ToString() + ":" + Aobj.nPrice.ToString() + ":" + Aobj.nChannel.ToString() + ":" + strSaveToDB);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the Invoke call or from a null field the
                // cleaning above skipped, is reported and gives false.
                ClsFormInfo.ShowSaveFail(null, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles one validated message for terminal endippos and sends every reply itself.
        /// Command comes from CheckWIFIData. Results are kept in UDPSocketInfos[endippos] across
        /// calls, and the method always returns an empty string.
        /// </summary>
        public string WIFIMonitor(Socket s,
                                     byte[] wifivalues,
                                     int nBytesCount,
                                     byte Command,
                                     int nDataLength,
                                     int nPackSerial,
                                     int endippos)
        {
            m_Process_Flag = false;

            string fileName = String.Empty;
            string filename1 = String.Empty;
            string filecontent = String.Empty;
            byte[] recvbyte = new byte[1];
            byte[] databyte = new byte[1];
            string filedir = ClsGlobal.ssFileSendDir + "\\" + endippos.ToString();
            int rtn = 0;
            // Counts how many messages in a row carried the same packet serial. In develop mode
            // more than 10 repeats are logged.
            if (nPackSerial == UDPSocketInfos[endippos].nPACKSERIAL)
            {
                UDPSocketInfos[endippos].nREPEATCOUNT++;
            }
            else
            {
                UDPSocketInfos[endippos].nREPEATCOUNT = 0;
            }

            if (UDPSocketInfos[endippos].nREPEATCOUNT > 10 && ClsGlobal.isDevelop)
            {
                ShowThreadInfo("POSID:" + endippos.ToString() + "重复" + UDPSocketInfos[endippos].nREPEATCOUNT.ToString());
            }
            int ncommand = 0;
            int nfilecount = 0;
            int nPackIndex = 0;
            uint nTableMaxTime = 0;
            int nFilecountCheck = 0;
            int stockupdown_flag = 0;
            nPackIndex = 0;

            string pcalias = string.Empty;
            string branch_no = string.Empty;
            string filetype = string.Empty;
            string pkgsn = string.Empty;
            int len = 0;
            byte recvtype = 0;
            nTableMaxTime = 0;//最大时间
            nFilecountCheck = 0;

            // Replaces the inherited SendData with a new 4-byte array, which the AnalyseData2 and
            // AnalyseQueryDataWIFI calls below are given.
            SendData = new byte[4];

            int package_index = 0;
            switch (Command)
            {
                // A serial equal to the last one, or up to 199 below it, is taken as a resend. For
                // example, with last serial 500, serial 420 (80 below) is only acknowledged, while
                // 250 (250 below) is processed as new, which lets serials start again from low
                // values.
                case 1://实时采集
                    if (nPackSerial == UDPSocketInfos[endippos].nSERIAL
                        || (nPackSerial < UDPSocketInfos[endippos].nSERIAL
                            && UDPSocketInfos[endippos].nSERIAL - nPackSerial < 200))
                    {
                        m_bSAVEDBFlag = false;
                        if (ClsGlobal.isDevelop)
                        {
                             ShowThreadInfo("POSID:" + endippos.ToString() + "数据重复序号" + nPackSerial.ToString());
                        }
                        // The acknowledgement is sent even for a resend, so the terminal stops
                        // retrying. m_bSAVEDBFlag is cleared because nothing new is stored.
                        rtn = ClsWIFIDataControl.WIFIPutMessage(s, endippos, Command, nPackSerial, wifivalues, 0, ref recvbyte);

                        if (rtn != 0)
                        {
                            this.ShowThreadInfo("POSID:"+endippos.ToString()+"发送回复数据失败");
                        }
                        return String.Empty;
                    }
                    if (ClsGlobal.isDevelop)
                    {
                         ShowThreadInfo("POSID:" + endippos.ToString() + "序列号:" + nPackSerial.ToString());
                    }
                    
                    // Saved before the records are parsed, so a resend arriving during processing
                    // is treated as a duplicate.
                    UDPSocketInfos[endippos].nSERIAL = nPackSerial;
                    
                    // Byte 7 holds the number of records and the records start at byte 8. A
                    // message of 7 bytes or fewer gives a count of 0.
                    byte packagecount = nBytesCount > 7 ? wifivalues[7] : (byte)0;
                    int startpos = 8;
                    ClsScanInfo tmpScanInfo = new ClsScanInfo();
                    int datalen = 0;
                    int tmppos = 0;
                    byte tmprecvbyte = 0;
                    for (int i = 0; i < packagecount; i++)
                    {
                        // The length bytes read below go up to startpos+10, so stopping when
                        // startpos+11 passes the message end keeps both layouts inside the
                        // received bytes.
                        if (startpos + 11 > nBytesCount)
                        {
                            break;
                        }
                        if (ClsGlobal.defaultSystemNo.Equals("WIFI"))
                        {
                            // In the WIFI layout a record is 25 fixed bytes plus the byte at
                            // startpos+3 in full, plus the low 6 bits of each of the next four
                            // bytes.
                            datalen = 25;
                            tmppos = startpos + 3;

                            tmprecvbyte = wifivalues[tmppos++];
                            datalen += tmprecvbyte;

                            tmprecvbyte = wifivalues[tmppos++];
                            // Shifting a byte left by 2 drops its top two bits and shifting back
                            // keeps the low 6. For example, 0xC5 (197) becomes 0x14 and then 0x05,
                            // so 5 is added.
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;

                            tmprecvbyte = wifivalues[tmppos++];
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;

                            tmprecvbyte = wifivalues[tmppos++];
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;

                            tmprecvbyte = wifivalues[tmppos++];
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;
                        }
                        else
                        {
                            // In the other layout a record is 30 fixed bytes, plus the low 6 bits
                            // of the seven bytes from startpos+3, plus the byte at startpos+10 in
                            // full. For example, if only the last byte is set, to 12, the record
                            // is 42 bytes.
                            datalen = 30;
                            tmppos = startpos + 3;

                            tmprecvbyte = wifivalues[tmppos++];
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;
                            tmprecvbyte = wifivalues[tmppos++];
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;
                            tmprecvbyte = wifivalues[tmppos++];
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;

                            tmprecvbyte = wifivalues[tmppos++];
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;

                            tmprecvbyte = wifivalues[tmppos++];
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;

                            tmprecvbyte = wifivalues[tmppos++];
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;

                            tmprecvbyte = wifivalues[tmppos++];
                            tmprecvbyte <<= 2;
                            tmprecvbyte >>= 2;
                            datalen += tmprecvbyte;

                            tmprecvbyte = wifivalues[tmppos++];
                            datalen += tmprecvbyte;
                        }

                        // A record that runs past the received bytes ends the loop, and it and any
                        // later records are skipped.
                        if (startpos + datalen > nBytesCount)
                        {
                            break;
                        }

                        // The record is copied at offset 2, leaving two zero bytes in front, and
                        // datalen + 2 is passed as the total length to the parser.
                        databyte = new byte[datalen + 2];

                        Array.Copy(wifivalues, startpos, databyte, 2, datalen);

                        tmpScanInfo.nPort = "USB";
                        bool isSuccess = false;
                        // "WIFI" systems parse with ClsRealTimeControl's field set. Every other
                        // system uses Cls787RealTimeControl, which also fills stock, comrade and
                        // operator fields and puts the remark in cRemark3 instead of cRemark1.
                        if (ClsGlobal.defaultSystemNo.Equals("WIFI"))
                        {
                            isSuccess = ClsRealTimeControl.AnalyseData2(databyte, datalen + 2, true, SendData, ref tmpScanInfo.cBarcode, ref
                                  tmpScanInfo.cBatch, ref tmpScanInfo.cProductDate, ref tmpScanInfo.cExpireDate, ref
                                  tmpScanInfo.cSelfID, ref tmpScanInfo.cBill, ref tmpScanInfo.nAmount, ref tmpScanInfo.nPrice, ref tmpScanInfo.nOrginType, ref tmpScanInfo.nChannel, ref tmpScanInfo.nSerial, ref tmpScanInfo.cOPTime, ref tmpScanInfo.cMachineNo, ref tmpScanInfo.nStartFlag, ref tmpScanInfo.nEndFlag, ref tmpScanInfo.cRemark1);
                        }
                        else
                        {
                            isSuccess = Control.STK.Cls787RealTimeControl.AnalyseData2(databyte, datalen + 2, true, SendData, ref tmpScanInfo.cBarcode, ref
                                 tmpScanInfo.cBatch, ref tmpScanInfo.cProductDate, ref tmpScanInfo.cExpireDate, ref
                                 tmpScanInfo.cSelfID, ref tmpScanInfo.cBill, ref tmpScanInfo.cStock, ref tmpScanInfo.cComrade,ref tmpScanInfo.nAmount, ref tmpScanInfo.nPrice, ref tmpScanInfo.nOrginType, ref tmpScanInfo.nChannel, ref tmpScanInfo.nSerial, ref tmpScanInfo.cOPTime, ref tmpScanInfo.cMachineNo, ref tmpScanInfo.cOperator ,ref tmpScanInfo.nStartFlag, ref tmpScanInfo.nEndFlag, ref tmpScanInfo.cRemark3);
                        }

                        tmpScanInfo.dtReceive = DateTime.Now;
                        // Channel numbers above 99 are reset to 1.
                        if (tmpScanInfo.nChannel > 99)
                        {
                            tmpScanInfo.nChannel = 1;
                        }
                        // A failed parse ends the loop only in develop mode. Otherwise the record
                        // is still passed on to insertdata.
                        if (!isSuccess)
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                this.ShowThreadInfo(BRATENO.Properties.Resources.rsErrorLength);
                                break;
                            }
                        }
                        //更新
                        insertdata(tmpScanInfo);

                        // Records are packed back to back, so the next one starts right after this
                        // one.
                        startpos += datalen;
                    }

                    // The running total grows by the record count taken from the header, even when
                    // the loop stopped early.
                    UDPSocketInfos[endippos].insertcount += packagecount;

                    Freshdata(packagecount, UDPSocketInfos[endippos].insertcount, UDPSocketInfos[endippos].nSERIAL);
                    if (ClsGlobal.isDevelop)
                    {
                         ShowThreadInfo("POSID:" + endippos.ToString() + "发送:" + recvbyte.Length.ToString() + " 内容:" + ClsBitDataControl.GetAsciiString(recvbyte, recvbyte.Length));
                    }
                    // One acknowledgement per message, sent after all records are stored. A send
                    // error is logged and the method returns at once.
                    rtn = ClsWIFIDataControl.WIFIPutMessage(s, endippos, Command, nPackSerial, wifivalues, 0, ref recvbyte);

                    if (rtn != 0)
                    {
                        this.ShowThreadInfo("POSID:" + endippos.ToString() + "发送回复数据出错");
                        return String.Empty;
                    }
                    break;
                case 2://单客户端或单客户端多POS号
                       //文件数、变动文件时间、命令编号、通讯序列号、PC别名、选店编号、文件类型、
                       //包序号、记录数、验证码
                    nfilecount = ClsWIFIRealTimeControl.AnalyseQueryDataWIFI(wifivalues, nBytesCount, SendData,
                        ref pcalias, ref branch_no, ref filetype, ref ncommand, ref nPackIndex, ref nFilecountCheck, ref nTableMaxTime, ref filename1, ref filecontent, ref pkgsn, ref stockupdown_flag);
                    if (nFilecountCheck > 99)
                    {
                        nFilecountCheck = 1;
                    }
                    recvtype = (byte)ncommand;
                    if (ClsGlobal.isDevelop)
                    {
                        ShowThreadInfo("POSID:" + endippos.ToString() + "序列号:" + nPackSerial.ToString()
                                                                                            + "包序号:" + nPackIndex.ToString());
                        ShowThreadInfo("POSID:" + endippos.ToString() + "参数:" + filetype.ToString() + ";"
                            + pcalias + ";" + pkgsn);
                    }
                    // Same serial as the last reply: if the packet number also matches, the cached
                    // packet is resent without running the query again. A different packet number,
                    // or query types 17 to 20 and 24, skip the cache and go on to the paging
                    // below, which reads from the result already held. Query types 17 to 20 and 24
                    // with a matching serial are never resent from the cache.
                    if (UDPSocketInfos[endippos].nSERIAL == nPackSerial)
                    {
                        if (ncommand != 17
                            && ncommand != 18
                            && ncommand != 19
                            && ncommand != 20
                            && ncommand != 24
                            && UDPSocketInfos[endippos].packageindex == nPackIndex)
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                ClsFormInfo.LogInfo("POSID:" + endippos.ToString() + "重复申请序号,发送保留数据:" + UDPSocketInfos[endippos].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(UDPSocketInfos[endippos].SendData, UDPSocketInfos[endippos].returnlen));
                            }
                            rtn = ClsWIFIDataControl.WIFIPutMessage2(s, endippos, Command, recvtype, nPackSerial, UDPSocketInfos[endippos].packageindex, UDPSocketInfos[endippos].SendData, UDPSocketInfos[endippos].returnlen, ref recvbyte);

                            if (rtn != 0)
                            {
                                ShowThreadInfo("POSID:" + endippos.ToString() + "发送回复数据出错");
                                if (ClsGlobal.isDevelop)
                                {
                                    ShowThreadInfo("POSID:" + endippos.ToString() + "发送:" + UDPSocketInfos[endippos].returnlen.ToString() + " 内容:" + ClsBitDataControl.GetAsciiString(UDPSocketInfos[endippos].SendData, UDPSocketInfos[endippos].returnlen));
                                }
                                return String.Empty;
                            }
                            return String.Empty;
                        }
                    }
                    else
                    {
                        // A new serial runs the query. Result buffers are made once per terminal:
                        // 1024 bytes for one outgoing packet and 20480 for the whole result.
                        if (UDPSocketInfos[endippos].SendData == null)
                        {
                            UDPSocketInfos[endippos].SendData = new byte[1024];
                        }
                        if (UDPSocketInfos[endippos].QueryDatas == null)
                        {
                            UDPSocketInfos[endippos].QueryDatas = new byte[20480];
                        }

                        switch (recvtype)
                        {
                            case 17://库存查询
                                if (ClsGlobal.defaultSystemNo.Equals("767") && ClsGlobal.defaultCustomer.Equals("X7LOT"))
                                {
                                    // Every query writes its result into QueryDatas from offset 4
                                    // and returns the total length, including those 4 bytes, as
                                    // querylen. The first argument is the inverse of the real-time
                                    // save setting.
                                    UDPSocketInfos[endippos].querylen = obj767DataQueryControl.getconGoodsChar3X7Lot(!ClsGlobal.isInsertDB, UDPSocketInfos[endippos].QueryDatas, 4,
                                      pcalias, filetype, select_branch_no, 1, true);
                                }
                                else if (ClsGlobal.defaultSystemNo.Equals("9800"))
                                {
                                    UDPSocketInfos[endippos].querylen = obj767DataQueryControl.getconGoodsChar3(!ClsGlobal.isInsertDB, UDPSocketInfos[endippos].QueryDatas, 4,
                                        pcalias, filetype, stockupdown_flag, select_branch_no, true);
                                }
                                else
                                {
                                    UDPSocketInfos[endippos].querylen = objDataQueryControl.getconGoodsChar3(!ClsGlobal.isInsertDB, UDPSocketInfos[endippos].QueryDatas, 4,
                                      pcalias, filetype, select_branch_no, 1, true);
                                }
                                break;
                            case 18://库存查询
                                UDPSocketInfos[endippos].querylen = obj767DataQueryControl.getconLotsChar(!ClsGlobal.isInsertDB, UDPSocketInfos[endippos].QueryDatas, 4,
                                  pcalias, filetype, select_branch_no, true);
                                break;
                            case 19://库存查询
                                UDPSocketInfos[endippos].querylen = obj767DataQueryControl.getconBillsChar(!ClsGlobal.isInsertDB, UDPSocketInfos[endippos].QueryDatas, 4,
                                 pkgsn, pcalias, filetype, select_branch_no, true);
                                break;
                            case 20://库存查询
                                // Type 20 gives an empty result, just the 4-byte header.
                                UDPSocketInfos[endippos].querylen = 4;
                                break;
                            // Unknown query types get no reply at all.
                            default:
                                return String.Empty;
                        }
                        // The header is the payload length, querylen - 4, written most significant
                        // byte first, which BitConverter's little-endian bytes give when read in
                        // reverse. For example, querylen 2504 gives 2500 = 0x000009C4, stored as
                        // 00 09 C4 after a leading 00.
                        byte[] rtnbyte = BitConverter.GetBytes(UDPSocketInfos[endippos].querylen - 4);
                        int tmpint = 0;
                        UDPSocketInfos[endippos].QueryDatas[tmpint] = rtnbyte[3];
                        UDPSocketInfos[endippos].QueryDatas[tmpint + 1] = rtnbyte[2];
                        UDPSocketInfos[endippos].QueryDatas[tmpint + 2] = rtnbyte[1];
                        UDPSocketInfos[endippos].QueryDatas[tmpint + 3] = rtnbyte[0];
                        if (ClsGlobal.isDevelop)
                        {
                            ShowThreadInfo("POSID:" + endippos.ToString() + "查询数据长度:" + UDPSocketInfos[endippos].querylen.ToString());
                            ShowThreadInfo("POSID:" + endippos.ToString() + "查询数据:" +
                                ClsBitDataControl.GetAsciiString(UDPSocketInfos[endippos].QueryDatas, UDPSocketInfos[endippos].querylen));
                        }
                        // A fresh result is always sent from its first packet, whatever packet
                        // number was asked for.
                        nPackIndex = 0;
                    }

                    // Packet numbers start at 1, so a request for 0 is treated as packet 1.
                    if (nPackIndex == 0)
                    {
                        nPackIndex = 1;
                    }
                    if (ClsGlobal.isDevelop)
                    {
                        ShowThreadInfo("POSID:" + endippos.ToString() + "修正序列号:" + nPackSerial.ToString()
                                                                                            + "包序号:" + nPackIndex.ToString());
                    }

                    len = 0;
                    package_index = 0;
                    // Packet 1 covers the 4-byte header plus up to 1000 payload bytes. Packet n
                    // from 2 on starts at (n-1)*1000+4. For example, querylen 2504 gives packets
                    // of 1004 bytes from offset 0, 1000 from 1004 and 500 from 2004, and a request
                    // for packet 4 gives -500.
                    if (nPackIndex == 1)
                    {
                        package_index = 0;

                        if (UDPSocketInfos[endippos].querylen > nPackIndex * 1000 + 4)
                        {
                            len = 1004;
                        }
                        else
                        {
                            len = UDPSocketInfos[endippos].querylen;
                        }
                    }
                    else
                    {
                        package_index = (nPackIndex - 1) * 1000 + 4;
                        if (UDPSocketInfos[endippos].querylen > package_index + 1000)
                        {
                            len = 1000;
                        }
                        else
                        {
                            len = UDPSocketInfos[endippos].querylen - package_index;
                        }
                    }

                    // A packet number past the end of the result is logged and gets no reply.
                    if (len <= 0)
                    {
                        ShowThreadInfo("POSID:" + endippos.ToString() + "接收参数有误:序列号:" + nPackSerial.ToString()
                                                                                          + "包序号:" + nPackIndex.ToString());
                        return String.Empty;
                    }

                    // The packet and its serial and number are cached before sending, which is
                    // what the resend branch above depends on.
                    UDPSocketInfos[endippos].returnlen = len;
                    Array.Copy(UDPSocketInfos[endippos].QueryDatas, package_index, UDPSocketInfos[endippos].SendData, 0, len);

                    UDPSocketInfos[endippos].packageindex = nPackIndex;
                    UDPSocketInfos[endippos].nSERIAL = nPackSerial;
                    if (!runflag)
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            this.ShowThreadInfo("服务已关闭，不能再发送。");
                        }
                        return String.Empty;
                    }
                    if (ClsGlobal.isDevelop)
                    {
                        ShowThreadInfo("POSID:" + endippos.ToString() + "发送:" + UDPSocketInfos[endippos].returnlen.ToString()
                         + " 内容:" + ClsBitDataControl.GetAsciiString(UDPSocketInfos[endippos].SendData, UDPSocketInfos[endippos].returnlen));
                    }
                    // Sends the packet with the query type and packet number so the terminal can
                    // put the pieces together.
                    rtn = ClsWIFIDataControl.WIFIPutMessage2(s, endippos, Command, recvtype, nPackSerial, nPackIndex, UDPSocketInfos[endippos].SendData, UDPSocketInfos[endippos].returnlen, ref recvbyte);

                    if (rtn != 0)
                    {
                        ShowThreadInfo("POSID:" + endippos.ToString() + "发送回复数据出错");
                        return String.Empty;
                    }

                    break;
                // File download request: same serial and packet protocol as query case 2, but the
                // payload is read from a .DLF file on disk instead of QueryDatas.
                case 3://单客户端
                       //成功返回数据总的记录
                    nfilecount = ClsWIFIRealTimeControl.AnalyseQueryDataWIFI(wifivalues, nBytesCount, SendData,
                        ref pcalias, ref branch_no, ref filetype, ref ncommand, ref nPackIndex, ref nFilecountCheck, ref nTableMaxTime, ref filename1, ref filecontent, ref pkgsn, ref stockupdown_flag);
                    if (nFilecountCheck > 99)
                    {
                        nFilecountCheck = 1;
                    }
                    recvtype = (byte)ncommand;
                    if (ClsGlobal.isDevelop)
                    {
                        ShowThreadInfo("POSID:" + endippos.ToString() + "文件下载 序列号:" + nPackSerial.ToString()
                                                                                            + "包序号:" + nPackIndex.ToString());
                    }
                    // Passed to the file builders as the inverse of the real-time save setting.
                    bool isinsertdatabase = !ClsGlobal.isInsertDB;

                    // As in case 2, a matching serial and packet number resend the cached packet,
                    // except for types 1, 4, 5 and 154 to 158. Those, or a different packet
                    // number, fall through to paging from the file still open.
                    if (UDPSocketInfos[endippos].nSERIAL == nPackSerial)
                    {
                        if (ncommand != 1
                            && ncommand != 4
                            && ncommand != 5
                            && ncommand != 154
                            && ncommand != 155
                            && ncommand != 156
                            && ncommand != 157
                            && ncommand != 158
                             && UDPSocketInfos[endippos].packageindex == nPackIndex)
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                ClsFormInfo.LogInfo("POSID:" + endippos.ToString() + "重复申请序号,发送保留数据:" + UDPSocketInfos[endippos].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(UDPSocketInfos[endippos].SendData, UDPSocketInfos[endippos].returnlen));
                            }
                            rtn = ClsWIFIDataControl.WIFIPutMessage2(s, endippos, Command, recvtype, nPackSerial, UDPSocketInfos[endippos].packageindex, UDPSocketInfos[endippos].SendData, UDPSocketInfos[endippos].returnlen, ref recvbyte);


                            if (rtn != 0)
                            {
                                ShowThreadInfo("POSID:" + endippos.ToString() + "发送回复数据出错");

                                if (ClsGlobal.isDevelop)
                                {
                                     ShowThreadInfo("POSID:" + endippos.ToString() + "发送:" + UDPSocketInfos[endippos].returnlen.ToString() + " 内容:" + ClsBitDataControl.GetAsciiString(UDPSocketInfos[endippos].SendData, UDPSocketInfos[endippos].returnlen));
                                }
                                return String.Empty;
                            }
                            return String.Empty;
                        }
                    }
                    else
                    {
                        if (UDPSocketInfos[endippos].SendData == null)
                        {
                            UDPSocketInfos[endippos].SendData = new byte[1024];
                        }
                        if (UDPSocketInfos[endippos].QueryDatas == null)
                        {
                            UDPSocketInfos[endippos].QueryDatas = new byte[20480];
                        }

                        // A new download closes the file left open by the previous one, which was
                        // kept open for paging.
                        if (UDPSocketInfos[endippos].fs != null)
                        {
                            UDPSocketInfos[endippos].fs.Close();
                            UDPSocketInfos[endippos].fs = null;
                        }

                        string sname = ClsWIFIDataControl.getFiletype2(ncommand);
                        // Each terminal has its own folder under the send directory, created on
                        // first use. If it cannot be created, the error is logged and no reply is
                        // sent.
                        filedir = ClsGlobal.ssFileSendDir + "\\" + endippos.ToString();
                        fileName = String.Empty;
                        if (!Directory.Exists(filedir))
                        {
                            try
                            {
                                Directory.CreateDirectory(filedir);
                            }
                            catch (Exception ex)
                            {
                                this.ShowThreadInfo(BRATENO.Properties.Resources.rsCreateFileError + ex.Message);
                                ClsFormInfo.LogError(ex);
                                ClsFormInfo.LogInfo(filedir);
                                return String.Empty;
                            }
                        }
                        // The file name comes from getFiletype2 for the requested type. Types 4
                        // and 5 use this name to check whether the file already exists.
                        fileName = filedir + "\\" + sname + ".DLF";
                        this.ShowThreadInfo("POSID" + endippos.ToString() + "开始下载" + sname);
                        nfilecount = 0;
                        switch (recvtype)
                        {
                            // Goods data is written to fileName plus one or two extra files named
                            // from getFiletype(4) and getFiletype(5). Which builder runs depends
                            // on the configured system. Afterwards control jumps to the shared
                            // code in case 4.
                            case 1://商品信息.各单位
                                string filename3 = filedir + "\\" + ClsWIFIDataControl.getFiletype(4) + ".DLF";
                                if (ClsGlobal.defaultSystemNo.Equals("X7")
                                    || ClsGlobal.defaultSystemNo.Equals("SUPERWIFI")
                                    || ClsGlobal.defaultSystemNo.Equals("787")
                                    )
                                {
                                    nfilecount = objDataQueryControl.getGoodsFileIndex4(isinsertdatabase,
                                      fileName,
                                      filename3,
                                      string.Empty);
                                }
                                else
                                {
                                    string filename4 = filedir + "\\" + ClsWIFIDataControl.getFiletype(5) + ".DLF";
                                    nfilecount = obj767DataQueryControl.getGoodsFileIndex3(isinsertdatabase,
                                     fileName,
                                     filename3,
                                     filename4);
                                }
                                goto case 4;
                            case 154:
                            case 155:
                            case 156:
                            case 157:
                            case 158:
                                // Type 158 builds a bill file. Types 154 to 157 build base-data
                                // files. Both then continue in case 4.
                                if (ncommand == 158)//领料申请单
                                {
                                    nfilecount = objDataQueryControl.get_BillFile((byte)recvtype, sname, isinsertdatabase, filedir, fileName);
                                }
                                else
                                {
                                    nfilecount = objDataQueryControl.get_BaseFile((byte)recvtype, sname, isinsertdatabase, filedir, fileName);
                                }
                                goto case 4;
                            // Unknown file types get no reply.
                            default:
                                return String.Empty;
                            case 4://下载结束
                            case 5://文件更新
                                // Types 4 and 5 only report whether the file already exists,
                                // giving a count of 1 or 0. Types reached through goto case 4 keep
                                // the builder's count, where a negative value means building
                                // failed and ends the request without a reply.
                                UDPSocketInfos[endippos].querylen = 4;
                                if (ncommand == 4
                                    || ncommand == 5)
                                {
                                    if (File.Exists(fileName))
                                    {
                                        if (ClsGlobal.isDevelop)
                                        {
                                            ShowThreadInfo("POSID:" + endippos.ToString() + fileName + "文件存在 ");
                                        }
                                        nfilecount = 1;
                                    }
                                    else
                                    {
                                        if (ClsGlobal.isDevelop)
                                        {
                                            ShowThreadInfo("POSID:" + endippos.ToString() + fileName + "文件不存在 ");
                                        }
                                        nfilecount = 0;
                                    }
                                }
                                else
                                {
                                    if (nfilecount > 0)
                                    {
                                        this.ShowThreadInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
                                    }
                                    else if (nfilecount == 0)
                                    {
                                        this.ShowThreadInfo(BRATENO.Properties.CommResource.rsNoData);
                                    }
                                    else
                                    {
                                        this.ShowThreadInfo(BRATENO.Properties.Resources.rsCreateFileError);
                                        return String.Empty;
                                    }
                                    // The record count from building is stored in insertcount.
                                    // Types 4 and 5 leave insertcount unchanged.
                                    UDPSocketInfos[endippos].insertcount = nfilecount;
                                    if (ClsGlobal.isDevelop)
                                    {
                                        ShowThreadInfo("POSID:" + endippos.ToString() + "记录数:" + nfilecount.ToString());
                                    }
                                }

                                // With data, the file stays open in fs for later packets and
                                // querylen becomes the file length plus 4. Without data, querylen
                                // stays 4 and fs stays null.
                                if (nfilecount > 0)
                                {
                                    try
                                    {
                                        UDPSocketInfos[endippos].fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                                        if (ClsGlobal.isDevelop)
                                        {
                                             ShowThreadInfo("POSID:" + endippos.ToString() + "文件长度:" + ((int)UDPSocketInfos[endippos].fs.Length).ToString());
                                        }
                                        UDPSocketInfos[endippos].querylen = (int)UDPSocketInfos[endippos].fs.Length + 4;
                                        
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowThreadInfo("打开文件失败");
                                        ClsFormInfo.LogError(ex);
                                        return String.Empty;
                                    }
                                }
                                else
                                {
                                    UDPSocketInfos[endippos].querylen = 4;
                                }
                                // Same most-significant-first length header as case 2. Only these
                                // 4 bytes go through QueryDatas; the file bytes are read straight
                                // into SendData.
                                byte[] rtnbyte = BitConverter.GetBytes(UDPSocketInfos[endippos].querylen - 4);
                                int tmpint = 0;
                                UDPSocketInfos[endippos].QueryDatas[tmpint] = rtnbyte[3];
                                UDPSocketInfos[endippos].QueryDatas[tmpint + 1] = rtnbyte[2];
                                UDPSocketInfos[endippos].QueryDatas[tmpint + 2] = rtnbyte[1];
                                UDPSocketInfos[endippos].QueryDatas[tmpint + 3] = rtnbyte[0];
                                // A new file is always sent from its first packet.
                                nPackIndex = 0;
                                break;
                        }
                    }
                    if (nPackIndex == 0)
                    {
                        nPackIndex = 1;
                    }
                    if (ClsGlobal.isDevelop)
                    {
                        ShowThreadInfo("POSID:" + endippos.ToString() + "修正序列号:" + nPackSerial.ToString()
                                                                                            + "包序号:" + nPackIndex.ToString());
                    }

                    len = 0;
                    package_index = 0;
                    // Packet 1 is the header plus up to 1000 file bytes read from the file start
                    // into SendData from offset 4, so len grows by 4. Packet n from 2 on reads up
                    // to 1000 file bytes from file position (n-1)*1000. For example, a 2500-byte
                    // file gives packets of 1004, 1000 and 500 bytes.
                    if (nPackIndex == 1)
                    {
                        package_index = 0;

                        if (UDPSocketInfos[endippos].querylen > nPackIndex * 1000 + 4)
                        {
                            len = 1000;
                        }
                        else
                        {
                            len = UDPSocketInfos[endippos].querylen - 4;
                        }
                        Array.Copy(UDPSocketInfos[endippos].QueryDatas, 0, UDPSocketInfos[endippos].SendData, 0, 4);
                        // When no file is open, for example when nothing was found, no packet is
                        // sent.
                        if (UDPSocketInfos[endippos].fs != null)
                        {
                            if (UDPSocketInfos[endippos].querylen > 4)
                            {
                                UDPSocketInfos[endippos].fs.Seek(0, SeekOrigin.Begin);
                                UDPSocketInfos[endippos].fs.Read(UDPSocketInfos[endippos].SendData, 4, len);
                            }
                        }
                        else
                        {
                            return String.Empty;
                        }
                        len += 4;
                    }
                    else
                    {
                        package_index = (nPackIndex - 1) * 1000 + 4;
                        if (UDPSocketInfos[endippos].querylen > package_index + 1000)
                        {
                            len = 1000;
                        }
                        else
                        {
                            len = UDPSocketInfos[endippos].querylen - package_index;
                        }

                        if (UDPSocketInfos[endippos].fs != null)
                        {
                            if (len > 0)
                            {
                                // The file position is 4 less than the packet's place in the
                                // result, because the header is not in the file. For example,
                                // packet 2 starts at 1004 in the result and at 1000 in the file.
                                UDPSocketInfos[endippos].fs.Seek(package_index - 4, SeekOrigin.Begin);
                                UDPSocketInfos[endippos].fs.Read(UDPSocketInfos[endippos].SendData, 0, len);
                            }
                        }
                        else
                        {
                            return String.Empty;
                        }
                    }

                    // A packet number past the end of the file is logged and gets no reply.
                    if (len <= 0)
                    {
                        ShowThreadInfo("POSID:" + endippos.ToString() + "接收参数有误:序列号:" + nPackSerial.ToString()
                                                                                          + "包序号:" + nPackIndex.ToString());
                        return String.Empty;
                    }
                    // The packet is cached for resends exactly as in case 2.
                    UDPSocketInfos[endippos].returnlen = len;
                    UDPSocketInfos[endippos].packageindex = nPackIndex;

                    UDPSocketInfos[endippos].nSERIAL = nPackSerial;
                    if (!runflag)
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            this.ShowThreadInfo("服务已关闭，不能再发送。");
                        }
                        return String.Empty;
                    }
                    if (ClsGlobal.isDevelop)
                    {
                         ShowThreadInfo("POSID:" + endippos.ToString() + "发送:" + UDPSocketInfos[endippos].returnlen.ToString()
                          + " 内容:" + ClsBitDataControl.GetAsciiString(UDPSocketInfos[endippos].SendData, UDPSocketInfos[endippos].returnlen));
                    }
                    rtn = ClsWIFIDataControl.WIFIPutMessage2(s, endippos, Command, recvtype, nPackSerial, nPackIndex, UDPSocketInfos[endippos].SendData, UDPSocketInfos[endippos].returnlen, ref recvbyte);
                    if (rtn != 0)
                    {
                        ShowThreadInfo("POSID:" + endippos.ToString() + "发送回复数据出错");
                        return String.Empty;
                    }

                    break;
                // Echoes the message back as an acknowledgement and retries once. Only a second
                // failure is logged.
                case 96:
                    rtn = ClsWIFIDataControl.WIFIPutMessage(s, endippos, Command, nPackSerial, wifivalues, 0, ref recvbyte);
                    if (rtn != 0)
                    {
                        rtn = ClsWIFIDataControl.WIFIPutMessage(s, endippos, Command, nPackSerial, wifivalues, 0, ref recvbyte);
                        if (rtn != 0)
                        {
                            this.ShowThreadInfo(endippos.ToString() + "回复测试出错");
                            return String.Empty;
                        }
                        return String.Empty;
                    }
                    break;
                // Commands 80 to 85 are accepted but get no reply, so the terminal hears nothing
                // back.
                case 80:
                    break;
                case 81:
                    break;
                case 82:
                    break;
                case 83:
                    break;
                case 84:
                    break;
                case 85:
                    break;
            }




            return String.Empty;
        }

    }
}
