/*
 * Positioned byte sink: seek to an absolute offset from the start, then write bytes.
 */
namespace Jalmenex.General.Interfaces
{
    public interface IDataWriter
    {
        void SeekPositionFromBegin(int position);

        void Write(byte[] data);
    }
}
