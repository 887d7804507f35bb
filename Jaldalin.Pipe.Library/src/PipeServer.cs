using System;
using System.IO.Pipes;
using System.Text;

namespace Jaldalin.Pipe.Library
{
    public delegate void DelegateMessage(string Reply);

    public class PipeServer
    {
        string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        string _pipeName;
        public PipeServer(string name)
        {
            _Name = name;
        }

        public event DelegateMessage PipeMessage;

        public void Listen()
        {
            try
            {
                NamedPipeServerStream pipeServer = new NamedPipeServerStream(Name, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                pipeServer.BeginWaitForConnection(WaitForConnectionCallBack, pipeServer);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void WaitForConnectionCallBack(IAsyncResult iar)
        {
            try
            {
                Console.WriteLine("========WaitForConnectionCallBack========\r\n");
                NamedPipeServerStream pipeServer = (NamedPipeServerStream)iar.AsyncState;

                pipeServer.EndWaitForConnection(iar);
                byte[] buffer = new byte[4096];

                int bytesRead = 4096;
                StringBuilder sb = new StringBuilder();
                while (bytesRead == 4096)
                {
                    bytesRead = pipeServer.Read(buffer, 0, 4096);
                    string t = Encoding.UTF8.GetString(buffer, 0, bytesRead);
                    sb.Append(t);
                }

                PipeMessage(sb.ToString());

                pipeServer.Close();
                pipeServer = null;

                Listen();
            }
            catch
            {
            }
        }
    }
}
