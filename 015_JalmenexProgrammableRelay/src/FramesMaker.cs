/*
 * Cuts a program image into frames for loading into a device and writes them back to back into a
 * BinaryWriter. MakeFrames steps from the device starting address in frames of up to FrameBlocks
 * eight-byte blocks. For each frame it builds a 14-byte FrameHeader and runs Fletcher32 over a
 * device header value, the frame header and the data. It then writes the length, header, data and
 * complemented checksum.
 */
using System;
using System.IO;

namespace Jalmenex.ProgrammableRelay{

	/// <summary>
	/// Формирует кадры программы для загрузки в устройство.
	/// </summary>
	public class Frames{

        public int MakeFrames ( DeviceDescription device 
		                      , byte[ ] program 
							  , int length
							  , BinaryWriter writer ){
		 	if ( device == null ) throw new ArgumentNullException ( "device" );
		  	var blocksGenerated = 0;
			var T = 1;
		  	var F = new byte[ device.FrameBlocks*8 ];
		  	var A = device.StartingAddress;
		  	var N = A+length-1;
		  	while ( A <= N ){
				var stream = new MemoryStream ();
				using ( var 
							W = new BinaryWriter ( stream ) ){
			  		// Rounds the remaining bytes up to whole blocks: with FrameBlocks 4 and length
			  		// 50, the first frame has 4 blocks, the second (18+7)/8 = 3, and MakeFrames
			  		// returns 2.
			  		var n  = Math.Min ( device.FrameBlocks , ( N-A+1+7 )/8 );
		// Сгенерировать заголовок устройства
		  			var devHeader 
                        = ( uint )( device.LoaderDeviceVersion << 16 ) | device.LoaderVersion ;
			  		var totalLength 
                        = 14 // Длина заголовка
                        + n * 8 // Длина данных
                        + sizeof( uint ); // Длина контрольной суммы
			  		W.Write ( totalLength ); // Длину записываем в поток
			  		System.Array.ConstrainedCopy ( program , A-device.StartingAddress , F , 0 , n*8 );


			  		var H = new FrameHeader ( n , T , A , 0 );
			  		var headerBytes = H.GetBytes ();
			  		// devHeader seeds the checksum but is never written into the frame itself.
			  		var checkframe = Fletcher32.Checksum ( devHeader , headerBytes );
			  		W.Write ( headerBytes );
			  		var check = Fletcher32.Checksum ( checkframe , F , 0 , n*8 );
			  		W.Write ( F , 0 , n*8 );
			  		var fletcher = BitConverter.GetBytes ( Fletcher32.Complement ( check ) );
                    // Reversing BitConverter's host-order bytes puts the checksum in big-endian
                    // order on a little-endian machine.
                    Array.Reverse ( fletcher );
			  		W.Write ( fletcher );
		  

			  		A += n*8;
                    blocksGenerated++;
		  			writer.Write ( stream.GetBuffer () , 0 , ( int ) stream.Length );
				}
			}
		  	return blocksGenerated;
	}
	}

    /// <summary>
    /// fieldLength is never assigned, so it is 0. Byte 0 holds the low byte of the block count,
    /// byte 1 the type, bytes 2-5 the address and bytes 6-13 the 64-bit value, the last two in host
    /// byte order.
    /// </summary>
    class FrameHeader {
        private readonly int fieldLength;
        byte[ ] header = new byte[ 14 ];
        private readonly int fieldType = 1;
        private readonly int fieldAddress = 2; //: 4 bytes
        private readonly int fieldChainBlock = 6; //: 8 bytes

        internal FrameHeader( int L , int T , int A , ulong H ) {
            header[ fieldLength ] = ( byte )( L & 0xFF );
            header[ fieldType ] = ( byte )( T & 0xFF );

            byte[ ] bytes = BitConverter.GetBytes( A );
            Array.Copy( bytes , 0 , header , fieldAddress , bytes.Length );

            bytes = BitConverter.GetBytes( H );
            Array.Copy( bytes , 0 , header , fieldChainBlock , bytes.Length );
        }

        internal byte[ ] GetBytes( ) {
            return header;
        }
    }
}
