using System;
using System.Net.Sockets;
using System.Collections.Generic;
 
namespace Control.STK
{
    /// <summary>
    /// Represents a collection of reusable SocketAsyncEventArgs 
    /// objects.  
    /// </summary>
    sealed class IoContextPool
    {

        /// <summary>
        /// Order matters here: PopX and PushX reorder entries so that the positions below boundary
        /// hold the available ones.
        /// </summary>
        List<SocketAsyncEventArgs> pool;
         
        string[] poolIP;
        int capacity;

        /// <summary>
        /// Count of entries at the start of pool that PopX can still hand out; only Add, PopX,
        /// PushX and clear move it.
        /// </summary>
        int boundary = 0;

        /// <summary>
        /// 清除所有IP绑定
        /// </summary>
        public void clear()
        {
            // With boundary at zero, PopX returns null until PushX returns entries, even though
            // pool still holds them.
            boundary = 0;
            for (int i = 0; i < poolIP.Length; i++)
            {
                poolIP[i] = "0.0.0.0";
            }
         
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="capacity">初始化连接数</param>
        internal IoContextPool(int capacity)
        {
            pool = new List<SocketAsyncEventArgs>(capacity);
            poolIP = new string[capacity];

            for (int i = 0; i < poolIP.Length; i++)
            {
                poolIP[i] = "0.0.0.0";
            }
            boundary = 0; this.capacity = capacity;
        }
        internal int getContextIndex(string ip)
        {
            // Returns -1 when the IP is not bound to any slot.
            return Array.IndexOf(poolIP,ip);
        }
        internal SocketAsyncEventArgs getContext(int index)
        {
            return pool[index];
        }
        internal SocketAsyncEventArgs getContext(ref  int index,string ip)
        {
            // A non-negative index is taken as an existing binding and returned without checking
            // the IP.
            if (index >= 0)
            {
                return pool[index];
            }
            else
            {
                // Otherwise the first unbound slot is claimed; pool must already hold an entry at
                // that position, so Add has to have filled it first.
                int result = Array.IndexOf(poolIP, "0.0.0.0");
                if (result < 0)
                {
                    // When every slot is bound, index comes back as -1 and the result is null.
                    index = result;
                    return null;
                }
                else
                {
                    index=result;
                    poolIP[result] = ip;
                    
                    return pool[result];
                }
            }
        }

        /// <summary>
        /// 通过IP来释放SocketAsyncEventArgs对象
        /// </summary> 
        /// <param name="ip">IP地址</param>    
        /// <returns>是否找到</returns>
        internal bool FreeContext(int index, string ip)
        {
            // Given a known index, only the binding is cleared and the socket is left open.
            if (index>= 0)
            {
                poolIP[index] = "0.0.0.0";
                return true;
            }
            int result = Array.IndexOf(poolIP,ip);
            if (result < 0)
            {
                return false;
            }
            else
            {
                // The slot's UserToken is expected to be the connected Socket; Shutdown errors are
                // swallowed so that Close in finally still runs.
                Socket token = pool[result].UserToken as Socket;
                try
                {
                    token.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                { }
                finally {
                    token.Close();
                }
                // The binding is cleared only after the socket has been closed.
                poolIP[result] = "0.0.0.0";
                return true;
            }
        }

        /// <summary>
        /// 注销掉除了当前的IP,及其关联的IP（包括自己）
        /// </summary>
        /// <param name="ip"></param>
        internal int FreeContext(string ip,string ip2)
        {
            int count=0;
            for (int i = 0; i < poolIP.Length;i++ )
            {
                if ((!poolIP[i].Equals("0.0.0.0"))&&(!poolIP[i].Equals(ip))&&(poolIP[i].IndexOf(ip2)>=0))
                {
                    SocketAsyncEventArgs arg = pool[i];
                    try
                    {
                        // Errors from a missing or non-Socket token are swallowed by the outer
                        // catch, so the slot is still freed and counted.
                        Socket token = arg.UserToken as Socket;
                        try
                        {
                            token.Shutdown(SocketShutdown.Both);
                        }
                        catch (Exception)
                        { }
                        finally
                        {
                            token.Close();
                        }
                    }
                    catch (Exception)
                    { }
                    
                    poolIP[i] = "0.0.0.0";
                    count++;
                }
            }
            return count;
            
        }

        
        /// <summary>
        /// Add a SocketAsyncEventArg instance to the pool. 
        /// </summary>
        /// 
        /// <param name="arg">
        /// SocketAsyncEventArgs instance which need to set IP.
        /// </param>
        internal bool Add(SocketAsyncEventArgs arg)
        {
            // Null entries are refused, and nothing is added once pool reaches the capacity given
            // to the constructor.
            if (arg!=null && pool.Count < capacity)
            {
                pool.Add(arg);
                // Each new entry starts out available to PopX.
                boundary++;
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Removes a SocketAsyncEventArgs item from the pool.
        /// </summary>
        /// <remarks>
        /// SocketAsyncEventArgs instance removed from the pool.
        /// </remarks>
        internal SocketAsyncEventArgs PopX()
        {
            lock (pool)
            {
                if (boundary > 0)
                {
                    // Hands out the last available entry, last in first out; the entry stays in
                    // the list, just past boundary.
                    boundary--;
                    return pool[boundary];
                }
                else
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Push SocketAsyncEventArgs into the pool.
        /// </summary>
        /// <remarks>
        /// SocketAsyncEventArgs instance add to the pool.
        /// </remarks>
        internal bool PushX(SocketAsyncEventArgs arg)
        {
            if (arg != null)
            {
                lock (pool)
                {
                    // Searches only the handed-out part, from boundary onward, then moves arg to
                    // position boundary so the available part stays contiguous. Example: pool
                    // A,B,C with boundary 0 after three pops; pushing C finds it at 2, so A moves
                    // to 2, C moves to 0, and boundary becomes 1.
                    int result = pool.IndexOf(arg, boundary);
                    if (result == boundary)
                    {
                        boundary++;

                    }
                    else
                    {
                        pool[result] = pool[boundary];
                        pool[boundary++] = arg;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
