using System;
using System.IO.Pipes;
using System.Text;

namespace Jaldalin.Pipe.Library
{
    public class PipeClient
    {
        string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private int _TimeOut = 1000;
        public int TimeOut { get { return _TimeOut; } set { _TimeOut = value; } }

        public PipeClient(string name)
        {
            _Name = name;
        }

        public void Send(string msg)
        {
            try
            {
                NamedPipeClientStream pipeClient = new NamedPipeClientStream(".", Name, PipeDirection.Out, PipeOptions.Asynchronous);
                pipeClient.Connect(TimeOut);

                byte[] _buffer = Encoding.UTF8.GetBytes(msg);
                pipeClient.BeginWrite(_buffer, 0, _buffer.Length, AsyncSend, pipeClient);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void AsyncSend(IAsyncResult iar)
        {
            try
            {
                NamedPipeClientStream pipeClient = (NamedPipeClientStream)iar.AsyncState;
                pipeClient.EndWrite(iar);
                pipeClient.Flush();
                pipeClient.Close();
                pipeClient.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
