using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using log4net;
using log4net.Appender;
using SipEngine;
using SipPhone.App.DataTypes;
using SipPhone.Common.DataTypes;
using SipPhone.Common.Logger;

namespace SipPhone.App
{
    // Starting the program and its engine, the user's data, the accounts before they register, and the network.
    public partial class AppCenter : IDisposable
    {
        /// <summary>
        /// This program instance's id: its process id, which no other running instance has.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int getAppInstanceId()
        {
            return Process.GetCurrentProcess().Id;
        }

        /// <summary>
        /// Keeps the log, as App.config sets it up, in the program's log folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void loadAndApplyLogConfig()
        {
            CommonLogger.Info("AppCenter: log folder " + logDataFolder);
            foreach (IAppender appender in LogManager.GetRepository().GetAppenders())
            {
                FileAppender fileAppender = appender as FileAppender;
                if (fileAppender != null && !string.IsNullOrEmpty(logDataFolder))
                {
                    fileAppender.File = Path.Combine(logDataFolder, Path.GetFileName(fileAppender.File));
                    fileAppender.ActivateOptions();
                }
            }
        }

        /// <summary>
        /// With a port given (--debug port), the program answers on that loopback port: each line a client sends is
        /// answered with the login state and one line per call (its id, state and remote party), then an empty line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeDebugging(int port)
        {
            if (port <= 0)
                return;
            TCPListener = new TcpListener(IPAddress.Loopback, port);
            TCPListener.Start();
            TCPThread = new Thread(DebugConnectionsTHREAD);
            TCPThread.Name = "DEBUG_PORT";
            TCPThread.IsBackground = true;
            TCPThread.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DebugConnectionsTHREAD()
        {
            while (true)
            {
                try
                {
                    using (TcpClient client = TCPListener.AcceptTcpClient())
                    {
                        TCPResponseReader = new StreamReader(client.GetStream());
                        TCPRequestWriter = new StreamWriter(client.GetStream());
                        TCPRequestWriter.AutoFlush = true;
                        while (TCPResponseReader.ReadLine() != null)
                        {
                            TCPRequestWriter.WriteLine(IsLoggedIn ? "logged in" : "logged out");
                            foreach (AppCallInfo aci in CiTable.Values.ToList())
                                TCPRequestWriter.WriteLine(aci.call_id + " " + aci.state + " " + aci.remote_info);
                            TCPRequestWriter.WriteLine();
                        }
                    }
                }
                catch (IOException ex)
                {
                    CommonLogger.Warn("AppCenter.Debugging: connection lost", ex);
                }
            }
        }

        /// <summary>
        /// The sound devices are opened again at the configured microphone level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoReloadAudioDevices()
        {
            sipEngine.SetMicLevel(AppConf.GetMicLevel());
        }

        /// <summary>
        /// Completes an account before the stack takes it: an account given no program instance registers as this
        /// one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setAccConfig(ref PjsuaAccConfig account)
        {
            if (string.IsNullOrEmpty(account.app_instance))
                setAppInstance(getAppInstanceId().ToString(), ref account);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadContactsData()
        {
            if (contactsEngine != null)
                contactsEngine.readFromDataBase();
        }

        /// <summary>
        /// Checks the network: the check succeeds unless the interfaces cannot be read, and there is a connection
        /// when an interface other than the loopback one is up with an IPv4 address. The interface named by its
        /// index stays the one in use while it is up; otherwise the first one up is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionCheckData checkInterface(int lastInterface)
        {
            ConnectionCheckData data = new ConnectionCheckData();
            try
            {
                List<int> up = new List<int>();
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && nic.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork))
                        up.Add(nic.GetIPProperties().GetIPv4Properties().Index);
                }
                data.HasConnection = up.Count > 0;
                if (data.HasConnection)
                    data.Interface = up.Contains(lastInterface) ? lastInterface : up[0];
                data.Success = true;
            }
            catch (NetworkInformationException ex)
            {
                CommonLogger.Warn("AppCenter: network interfaces unreadable", ex);
            }
            return data;
        }

        /// <summary>
        /// Sets the engine up for the meeting mode as the flag stands: one auto-answered call at a time, text
        /// redundancy and H.263+ first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UseVideoMessage()
        {
            SetAppPredefinedConferenceOption();
            AppConf.ChangeRedCodecPriority(isTMeeting);
            AppConf.ChangeH263PCodecPriority(isTMeeting);
        }
    }
}
