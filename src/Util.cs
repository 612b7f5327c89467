using System.IO;
using System.Threading.Tasks;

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
        Task<byte[]> _task;

        public ByteThread(string inPath)
        {
            _task = Task.Run(() => File.ReadAllBytes(inPath));
        }

        public bool isDone
        {
            get { return _task.IsCompleted; }
        }

        public byte[] outByte
        {
            get { return _task.GetAwaiter().GetResult(); }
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
