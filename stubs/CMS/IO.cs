// Plain stand-in for the host CMS: the CMS.IO stream wrappers the module calls, over System.IO.
using System;
using System.Text;

namespace CMS.IO
{
    public class Stream : IDisposable
    {
        internal System.IO.Stream SystemStream;

        public void Dispose()
        {
            SystemStream.Dispose();
        }
    }

    public class StreamWrapper : Stream
    {
        public static Stream New(System.IO.Stream stream)
        {
            return stream == null ? null : new StreamWrapper { SystemStream = stream };
        }
    }

    public static class GeneralStream
    {
        public static System.IO.Stream New(Stream stream)
        {
            return stream.SystemStream;
        }
    }

    public class StreamReader : System.IO.StreamReader
    {
        private StreamReader(System.IO.Stream stream, Encoding encoding) : base(stream, encoding)
        {
        }

        public static StreamReader New(System.IO.Stream stream, Encoding encoding)
        {
            return new StreamReader(stream, encoding);
        }
    }
}
