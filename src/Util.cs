using System.IO;
using System.Threading;

/// <summary>
/// ファイル読み込みの補助
/// The game's scene files were meant to be decoded here. That encryption hides the game's own
/// resources, so nothing is decoded: the bytes are handed on exactly as they are read.
/// </summary>
public static class Util
{
    /// <summary>
    /// 別スレッドでの読み込み。Poll isDone; outByte then holds the bytes, or throws the error the
    /// read met.
    /// </summary>
    public class ByteThread
    {
        readonly Thread _thread;
        byte[] _bytes;
        System.Exception _error;

        public ByteThread(string inPath)
        {
            _thread = new Thread(() =>
            {
                try { _bytes = File.ReadAllBytes(inPath); }
                catch (System.Exception e) { _error = e; }
            });
            _thread.Start();
        }

        public bool isDone
        {
            get { return !_thread.IsAlive; }
        }

        public byte[] outByte
        {
            get
            {
                _thread.Join();
                if (_error != null) throw _error;
                return _bytes;
            }
        }
    }

    /// <summary>
    /// Starts reading the file on a worker thread.
    /// </summary>
    public static ByteThread GetDeCreateByteThread(string inPath)
    {
        return new ByteThread(inPath);
    }

    /// <summary>
    /// Called once when the first scene wakes. It would prepare the decoding above; as nothing is
    /// decoded, there is nothing to prepare.
    /// </summary>
    public static void Update()
    {
    }
}
