/*
 * Lays out objects as binary images for a controller architecture. Fields are read by reflection
 * in the order GetFields returns them, and each one is aligned to the smaller of its own size and
 * the architecture alignment. Each struct is then padded at the end up to its largest field.
 * SizeOf and OffsetOf only compute that layout, while WriteToStream emits bytes by the same rules,
 * so the two must change together or precomputed offsets stop matching written data. The instance
 * Write methods align the wrapped stream and return where each object starts, and AllocateObject
 * reserves addresses without writing anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Pairs a stream with a target architecture; instance members use the stored architecture for
    /// every size and alignment decision, while the static members take it as an argument.
    /// </summary>
    public class Bingo
    {
        /// <summary>
        /// Every write and Position access goes to this stream, and nothing in this class disposes
        /// it.
        /// </summary>
        private readonly Stream _stream;
        private readonly Architecture _architecture;

        internal Architecture Architecture => _architecture;
        /// <summary>
        /// Setting Position moves the underlying stream directly, so the next Write pads from the
        /// new place.
        /// </summary>
        internal long Position { get { return _stream.Position; } set { _stream.Position = value; } }
        internal long Length => _stream.Length;

        public Bingo(Stream stream, Architecture architecture)
        {
            _stream = stream;
            _architecture = architecture;
        }

        /// <summary>
        /// Returns the byte offset of the named field from the start of the object by running the
        /// full layout with nameField set. Example on alignment 4 with fields byte a then int b:
        /// the offset of b is 4. It throws InvalidOperationException when the field got no offset,
        /// for instance when it carries BingoIgnoreField or is an array of non-primitive elements
        /// that is null or empty.
        /// </summary>
        public static int OffsetOf(object o, string nameField, Architecture architecture)
        {
            int maxFieldSize;
            return SizeOf(o, architecture, out maxFieldSize, nameField);
        }

        /// <summary>
        /// Вычислить размер структуры объекта
        /// </summary>
        /// <param name="o">Объект</param>
        /// <param name="architecture">Архитектура целевой контроллера</param>
        /// <param name="maxFieldSize">Размер самого большого поля структуры (выравнивание структуры)</param>
        /// <param name="nameField">Имя поля, для которого выполняется расчет смещения.</param>
        /// <returns>Размер структуры объекта</returns>
        private static int SizeOf(object o, Architecture architecture, out int maxFieldSize, string nameField)
        {
            // A null object throws here, including a null nested field reached through recursion;
            // sizeOf is the running byte count from the struct start.
            if (o == null) { throw new ArgumentNullException(nameof(o)); }

            int sizeOf = 0;
            int architectureAlignment = architecture.Alignment;
            maxFieldSize = 0;

            // Maps each field name to the offset where its data begins, and is read only when
            // nameField is given.
            Dictionary<string, int> offsets = new Dictionary<string, int>();

            Type type = o.GetType();
            foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            {
                // Ignored fields take no space and get no offset.
                if (Attribute.IsDefined(field, typeof(BingoIgnoreFieldAttribute)))
                { continue; }

                int fieldSizeOf;
                BingoFieldAttribute bingoField = GetBingoFieldAttribute(field);
                BingoArrayAttribute bingoArray = GetBingoArrayAttribute(field);
                // BingoAlignField pads to the full architecture alignment whatever the field's own
                // size, and this happens before the per-field padding below.
                if (Attribute.IsDefined(field, typeof(BingoAlignFieldAttribute)))
                {
                    sizeOf += GetPadding(sizeOf, architectureAlignment);
                }

                // Without a BingoField attribute the type is the default value 0, so the size
                // comes from the CLR type alone.
                BingoFieldType bingoFieldType = bingoField?.FieldType ?? 0;

                string fieldType = field.Name;
                Type systemType = field.FieldType;
                // Example on alignment 4: after a byte (sizeOf 1), an int gets 3 padding bytes,
                // offset 4, and sizeOf becomes 8; a long is aligned only to 4, because GetPadding
                // caps field alignment at the architecture alignment.
                if (systemType.IsPrimitive)
                {
                    fieldSizeOf = GetPrimitiveTypeSize(systemType, bingoFieldType, architecture);
                    // maxFieldSize becomes the struct's own alignment, used for its trailing
                    // padding and by any parent that embeds it.
                    if (maxFieldSize < fieldSizeOf) { maxFieldSize = fieldSizeOf; }
                    sizeOf += GetPadding(sizeOf, fieldSizeOf, architectureAlignment);
                    offsets[fieldType] = sizeOf;
                    sizeOf += fieldSizeOf;
                    continue;
                }

                if (systemType.IsArray)
                {
                    Array fieldValue = (Array)field.GetValue(o);
                    // A null array counts as zero elements.
                    int fieldArrayLength = fieldValue?.Length ?? 0;

                    // An optional header precedes the elements: a count of LengthSizeOf bytes,
                    // then a table of OffsetSizeOf bytes per element; each part is left out when
                    // its size is 0.
                    if (bingoArray != null)
                    {
                        byte fieldLengthSizeOf = bingoArray.LengthSizeOf;
                        if (bingoArray.LengthSizeOf != 0)
                        {
                            if (maxFieldSize < fieldLengthSizeOf) { maxFieldSize = fieldLengthSizeOf; }
                            sizeOf += GetPadding(sizeOf, fieldLengthSizeOf, architectureAlignment);
                            sizeOf += fieldLengthSizeOf;
                        }

                        byte offsetSizeOf = bingoArray.OffsetSizeOf;
                        if (offsetSizeOf != 0)
                        {
                            if (maxFieldSize < offsetSizeOf) { maxFieldSize = offsetSizeOf; }
                            sizeOf += GetPadding(sizeOf, offsetSizeOf, architectureAlignment);
                            // The table grows with the element count, so the layout depends on the
                            // array's current contents, not only on its type.
                            sizeOf += offsetSizeOf * fieldArrayLength;
                        }
                    }

                    Type fieldArrayElementType = systemType.GetElementType();
                    if (fieldArrayElementType.IsPrimitive)
                    {
                        fieldSizeOf = GetPrimitiveTypeSize(fieldArrayElementType, bingoFieldType, architecture);
                        if (maxFieldSize < fieldSizeOf) { maxFieldSize = fieldSizeOf; }
                        sizeOf += GetPadding(sizeOf, fieldSizeOf, architectureAlignment);
                        // The recorded offset is where element data starts, after any count and
                        // table, not where the header starts.
                        offsets[fieldType] = sizeOf;
                        sizeOf += fieldSizeOf * fieldArrayLength;
                    }
                    else
                    {
                        // Each element is sized recursively and aligned to its own largest field;
                        // only the first element's offset is recorded, so an empty array leaves
                        // its name out of offsets.
                        bool isFirst = true;
                        foreach (object fieldElement in fieldValue ?? new object[0])
                        {
                            fieldSizeOf = SizeOf(fieldElement, architecture, out maxFieldSize, null);
                            sizeOf += GetPadding(sizeOf, maxFieldSize, architectureAlignment);
                            if (isFirst)
                            {
                                offsets[fieldType] = sizeOf;
                                isFirst = false;
                            }
                            sizeOf += fieldSizeOf;
                        }
                    }
                    continue;
                }

                int nestedMaxFieldSize;
                // Any other field is treated as an embedded struct, aligned to its own largest
                // field, with its full padded size added.
                fieldSizeOf = SizeOf(field.GetValue(o), architecture, out nestedMaxFieldSize, null);
                if (maxFieldSize < nestedMaxFieldSize) { maxFieldSize = nestedMaxFieldSize; }
                sizeOf += GetPadding(sizeOf, nestedMaxFieldSize, architectureAlignment);
                offsets[fieldType] = sizeOf;
                sizeOf += fieldSizeOf;
            }

            // With nameField set, the offset is returned in place of the size and no trailing
            // padding is applied.
            if (!string.IsNullOrEmpty(nameField))
            {
                if (!offsets.TryGetValue(nameField, out sizeOf))
                {
                    throw new InvalidOperationException(string.Format(Resources.String46, type.FullName, nameField));
                }
                return sizeOf;
            }

            // Trailing padding rounds the size up to the struct alignment so consecutive copies
            // stay aligned; for example, int then byte on alignment 4 grows from 5 to 8.
            sizeOf += GetPadding(sizeOf, maxFieldSize, architectureAlignment);

            return sizeOf;
        }

        /// <summary>
        /// Padded size of o in bytes, with the largest field size discarded.
        /// </summary>
        public static int SizeOf(object o, Architecture architecture)
        {
            int maxFieldSize;
            return SizeOf(o, architecture, out maxFieldSize);
        }

        internal int SizeOf(object o, out int maxFieldSize)
        {
            return SizeOf(o, _architecture, out maxFieldSize, null);
        }

        internal static int SizeOf(object o, Architecture architecture, out int maxFieldSize)
        {
            return SizeOf(o, architecture, out maxFieldSize, null);
        }

        /// <summary>
        /// Adds up the padded size of each element with no gap between elements; maxFieldSize ends
        /// holding the last element's value, or 0 for an empty collection.
        /// </summary>
        internal int SizeOf(IEnumerable collection, out int maxFieldSize)
        {
            int sizeOf = 0;
            maxFieldSize = 0;
            foreach (object i in collection)
            {
                sizeOf += SizeOf(i, _architecture, out maxFieldSize, null);
            }
            return sizeOf;
        }

        /// <summary>
        /// Pads the stream to the architecture alignment and returns the position taken after that
        /// padding and before WriteToStream runs.
        /// </summary>
        public long Write(object o)
        {
            int padding = GetPadding((int)_stream.Position, _architecture.Alignment);
            WritePadding(_stream, padding);

            long position = Position;
            int maxFieldSize;
            WriteToStream(_stream, o, out maxFieldSize, _architecture);

            return position;
        }

        /// <summary>
        /// Writes all items back to back from one aligned start, which is returned; each item still
        /// pads itself to its own largest field before its bytes.
        /// </summary>
        public long Write(IEnumerable collection)
        {
            int padding = GetPadding((int)_stream.Position, _architecture.Alignment);
            WritePadding(_stream, padding);

            long position = _stream.Position;
            foreach (object item in collection)
            {
                int maxFieldSize;
                WriteToStream(_stream, item, out maxFieldSize, _architecture);
            }
            return position;
        }

        /// <summary>
        /// Запись структуры объекта в указанный поток.
        /// </summary>
        /// <param name="stream">Поток, в который производится запись.</param>
        /// <param name="o">Объект.</param>
        /// <param name="maxFieldSize">Максимальный размер поля объекта.</param>
        /// <param name="architecture">Архитектура контроллера.</param>
        /// <returns>Размер записанного объекта.</returns>
        private static int WriteToStream(Stream stream, object o, out int maxFieldSize, Architecture architecture)
        {
            int sizeOf = 0;
            int architectureAlignment = architecture.Alignment;
            // initialPosition is where this object begins in the target stream; it is used only at
            // the end, to align the object there, because the fields are built first in a separate
            // buffer.
            int initialPosition = (int)stream.Position;
            maxFieldSize = 0;

            FieldInfo[] fields = o.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            int padding;
            // The buffer starts at position 0, so sizeOf tracks its length and every offset
            // written into an offset table is relative to the start of this object, not of the
            // whole stream.
            using (MemoryStream innerStream = new MemoryStream())
            {
                foreach (FieldInfo field in fields)
                {
                    if (Attribute.IsDefined(field, typeof(BingoIgnoreFieldAttribute)))
                    { continue; }

                    BingoFieldAttribute bingoField = GetBingoFieldAttribute(field);
                    BingoArrayAttribute bingoArray = GetBingoArrayAttribute(field);

                    if (Attribute.IsDefined(field, typeof(BingoAlignFieldAttribute)))
                    {
                        // The padding bytes are written so the buffer stays in step with sizeOf.
                        padding = GetPadding(sizeOf, architectureAlignment);
                        WritePadding(innerStream, padding);
                        sizeOf += padding;
                    }

                    BingoFieldType bingoFieldType = bingoField?.FieldType ?? 0;

                    Type systemType = field.FieldType;
                    if (systemType.IsPrimitive)
                    {
                        // Uses the same size and padding rules as SizeOf, so the written bytes
                        // land where SizeOf and OffsetOf say they do.
                        int fieldTypeSize = GetPrimitiveTypeSize(systemType, bingoFieldType, architecture);
                        if (maxFieldSize < fieldTypeSize) { maxFieldSize = fieldTypeSize; }

                        padding = GetPadding(sizeOf, fieldTypeSize, architectureAlignment);
                        WritePadding(innerStream, padding);
                        object value = field.GetValue(o);
                        // The object overload converts the value to bytes and cuts or zero-fills
                        // them to the field size.
                        WriteValue(innerStream, value, fieldTypeSize);
                        sizeOf += padding + fieldTypeSize;
                        continue;
                    }

                    if (systemType.IsArray)
                    {
                        Array valueField = (Array)field.GetValue(o);
                        int fieldArrayLength = valueField?.Length ?? 0;

                        Type fieldArrayElementType = systemType.GetElementType();

                        if (bingoArray != null)
                        {
                            byte fieldLengthSizeOf = bingoArray.LengthSizeOf;
                            if (fieldLengthSizeOf != 0)
                            {
                                if (maxFieldSize < fieldLengthSizeOf) { maxFieldSize = fieldLengthSizeOf; }

                                padding = GetPadding(sizeOf, fieldLengthSizeOf, architectureAlignment);
                                WritePadding(innerStream, padding);
                                // The count prefix holds the element count, written through the
                                // int overload, which throws when the count does not fit in the
                                // prefix size.
                                WriteValue(innerStream, fieldArrayLength, fieldLengthSizeOf);
                                sizeOf += padding + fieldLengthSizeOf;
                            }

                            byte offsetSizeOf = bingoArray.OffsetSizeOf;
                            if (offsetSizeOf != 0)
                            {
                                if (maxFieldSize < offsetSizeOf) { maxFieldSize = offsetSizeOf; }

                                padding = GetPadding(sizeOf, offsetSizeOf, architectureAlignment);
                                WritePadding(innerStream, padding);
                                sizeOf += padding;

                                // nextPosition walks where each element will land after the table,
                                // so each entry is that element's offset from the object start.
                                // Example on alignment 4 with three ints, OffsetSizeOf 2 and the
                                // table at 0: nextPosition starts at 6, is padded to 8, and the
                                // entries are 8, 12 and 16.
                                int nextPosition = sizeOf + offsetSizeOf * fieldArrayLength;
                                if (fieldArrayElementType.IsPrimitive)
                                {
                                    int elementSizeOf = GetPrimitiveTypeSize(fieldArrayElementType, bingoFieldType,
                                        architecture);
                                    nextPosition += GetPadding(nextPosition, elementSizeOf, architectureAlignment);
                                    for (int j = 0; j < fieldArrayLength; ++j)
                                    {
                                        WriteValue(innerStream, nextPosition, offsetSizeOf);
                                        sizeOf += offsetSizeOf;
                                        nextPosition += elementSizeOf;
                                    }
                                }
                                else
                                {
                                    foreach (object element in valueField ?? new object[0])
                                    {
                                        int elementMaxFieldSize;
                                        // Element positions are predicted with SizeOf and each
                                        // element's largest field, which is the same padding the
                                        // element write loop applies, so the table matches the
                                        // data.
                                        int elementSizeOf = SizeOf(element, architecture, out elementMaxFieldSize);
                                        nextPosition += GetPadding(nextPosition, elementMaxFieldSize, architectureAlignment);
                                        WriteValue(innerStream, nextPosition, offsetSizeOf);
                                        sizeOf += offsetSizeOf;
                                        nextPosition += elementSizeOf;
                                    }
                                }
                            }
                        }

                        // For primitive elements, one padding step aligns the first element and
                        // the rest follow without gaps, since each takes exactly the element size.
                        if (fieldArrayElementType.IsPrimitive)
                        {
                            int fieldElementTypeSize = GetPrimitiveTypeSize(fieldArrayElementType, bingoFieldType, architecture);
                            if (maxFieldSize < fieldElementTypeSize) { maxFieldSize = fieldElementTypeSize; }

                            padding = GetPadding(sizeOf, fieldElementTypeSize, architectureAlignment);
                            WritePadding(innerStream, padding);
                            sizeOf += padding;

                            foreach (object element in valueField ?? new object[0])
                            {
                                WriteValue(innerStream, element, fieldElementTypeSize);
                                sizeOf += fieldElementTypeSize;
                            }
                        }
                        else
                        {
                            foreach (object element in valueField ?? new object[0])
                            {
                                // The element's size comes from SizeOf, and the buffer is aligned
                                // to the element's largest field before the nested write; sizeOf
                                // then advances by that reported size.
                                int fieldElementTypeSize = SizeOf(element, architecture, out maxFieldSize);

                                padding = GetPadding(sizeOf, maxFieldSize, architectureAlignment);
                                WritePadding(innerStream, padding);
                                sizeOf += padding;

                                WriteToStream(innerStream, element, out maxFieldSize, architecture);
                                sizeOf += fieldElementTypeSize;
                            }
                        }
                        continue;
                    }
                    {
                        int nestedMaxFieldSize;
                        // An embedded object writes straight into this buffer; the nested call
                        // aligns itself at the current buffer position and returns a size that
                        // includes that padding, which keeps sizeOf equal to the buffer length.
                        sizeOf += WriteToStream(innerStream, field.GetValue(o), out nestedMaxFieldSize, architecture);
                        if (maxFieldSize < nestedMaxFieldSize) { maxFieldSize = nestedMaxFieldSize; }
                    }
                }

                // Trailing padding inside the buffer rounds the object up to its largest field,
                // matching SizeOf.
                padding = GetPadding(sizeOf, maxFieldSize, architectureAlignment);
                WritePadding(innerStream, padding);
                sizeOf += padding;

                // The object is then aligned where it starts in the target stream; that padding
                // goes out before the buffer and is counted in the returned size.
                padding = GetPadding(initialPosition, maxFieldSize, architectureAlignment);
                WritePadding(stream, padding);
                sizeOf += padding;

                // The field bytes reach the target stream only here, in a single copy.
                innerStream.WriteTo(stream);
            }

            return sizeOf;
        }

        /// <summary>
        /// Записать массив байт в поток.
        /// </summary>
        /// <param name="bytes">Массив байт</param>
        /// <returns>Позиция начала записанных данных</returns>
        internal long Write(byte[] bytes)
        {
            // Raw bytes get the same architecture alignment in front of them as objects do, and
            // the returned position points past that padding.
            int sizeOf = bytes.Length;

            int padding = GetPadding((int)Position, _architecture.Alignment);
            WritePadding(_stream, padding);

            long position = _stream.Position;
            _stream.Write(bytes, 0, sizeOf);

            return position;
        }

        /// <summary>
        /// Вставить массив байт по указанной позиции.
        /// </summary>
        /// <param name="bytes">Массив байт.</param>
        /// <param name="position">Позиция, с которой надо вставить байты.</param>
        /// <param name="seekOrigin"></param>
        internal void Insert(byte[] bytes, int position, SeekOrigin seekOrigin)
        {
            // Writes over existing bytes at the seek target rather than shifting them, relative to
            // seekOrigin, and leaves the stream positioned after the written bytes.
            if (!_stream.CanSeek)
            {
                throw new InvalidOperationException(Resources.SeekPositionNotSupported);
            }

            _stream.Seek(position, seekOrigin);
            _stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Записать значение
        /// </summary>
        /// <param name="stream">Поток, куда надо осуществить запись</param>
        /// <param name="value">Записываемое значение</param>
        /// <param name="sizeOf">Размер записываемого значения</param>
        internal static void WriteValue(Stream stream, object value, int sizeOf)
        {
            // ConverterEx.ChangeType supplies the value's bytes, which are cut to sizeOf or
            // followed by zero bytes; for example, a 4-byte result into an 8-byte field writes the
            // 4 bytes and then 4 zeros, and into a 2-byte field only the first 2.
            byte[] bytesValue = ConverterEx.ChangeType(value);
            int writerSize = Math.Min(bytesValue.Length, sizeOf);

            stream.Write(bytesValue, 0, writerSize);
            while (writerSize++ != sizeOf) { stream.WriteByte(0); }
        }

        /// <summary>
        /// Записать значение
        /// </summary>
        /// <param name="stream">Поток, куда надо осуществить запись</param>
        /// <param name="value">Записываемое значение</param>
        /// <param name="sizeOf">Размер записываемого значения</param>
        private static void WriteValue(Stream stream, int value, int sizeOf)
        {
            // BitConverter gives the int's 4 bytes in host byte order, lowest byte first on
            // little-endian hosts.
            byte[] bytesValue = BitConverter.GetBytes(value);
            // Throws when the first byte past sizeOf is non-zero. With sizeOf 2 on a little-endian
            // host, 0x10000 is 00 00 01 00, so it throws, while 300 is 2C 01 00 00 and writes 2C
            // 01. With sizeOf 4 or more no byte is left to test.
            if (bytesValue.Skip(sizeOf).TakeWhile(item => item > 0).Any())
            {
                throw new GeneratorException(Resources.ValueSizeIsTooLarge);
            }

            int writerSize = Math.Min(bytesValue.Length, sizeOf);

            stream.Write(bytesValue, 0, writerSize);
            while (writerSize++ != sizeOf) { stream.WriteByte(0); }
        }

        /// <summary>
        /// Writes Constants.PaddingByte; a padding of 0 or less writes nothing.
        /// </summary>
        internal static void WritePadding(Stream stream, int padding)
        {
            for (int i = 0; i < padding; ++i) { stream.WriteByte(Constants.PaddingByte); }
        }

        /// <summary>
        /// A BingoField type of Pointer or Instruction overrides the CLR size with the
        /// architecture's pointer or instruction size, so a uint marked Pointer takes PointerSize
        /// bytes. Otherwise bool, byte and sbyte take 1, short, ushort and char 2, int, uint and
        /// float 4, long, ulong and double 8. Any other primitive, such as IntPtr, throws
        /// BingoUnsupportedTypeException.
        /// </summary>
        internal static int GetPrimitiveTypeSize(Type fieldType, BingoFieldType bingoType, Architecture architecture)
        {
            int sizeOf;
            if (BingoFieldType.Pointer == bingoType)
            {
                sizeOf = architecture.PointerSize;
            }
            else
            {
                if (BingoFieldType.Instruction == bingoType)
                {
                    sizeOf = architecture.InstructionSize;
                }
                else
                {
                    if (typeof(bool) == fieldType || typeof(byte) == fieldType || typeof(sbyte) == fieldType)
                    {
                        sizeOf = 1;
                    }
                    else
                    {
                        if (typeof(short) == fieldType || typeof(ushort) == fieldType || typeof(char) == fieldType)
                        {
                            sizeOf = 2;
                        }
                        else
                        {
                            if (typeof(int) == fieldType || typeof(uint) == fieldType || typeof(float) == fieldType )
                            {
                                sizeOf = 4;
                            }
                            else
                            {
                                if (typeof(long) == fieldType || typeof(ulong) == fieldType || typeof(double) == fieldType)
                                {
                                    sizeOf = 8;
                                }
                                else { throw new BingoUnsupportedTypeException(string.Format(Resources.TypeNotDefined, fieldType.FullName)); }
                            }
                        }
                    }
                }
            }
            return sizeOf;
        }

        /// <summary>
        /// Returns the bytes needed to round sizeOf up to a multiple of alignment: 5 with alignment
        /// 4 gives 3, and 8 gives 0. An alignment of 0 throws DivideByZeroException.
        /// </summary>
        public static int GetPadding(int sizeOf, int alignment)
        {
            int mod = sizeOf % alignment;
            if (mod == 0) { return 0; }

            return alignment - mod;
        }

        /// <summary>
        /// Aligns to the smaller of the field size and the architecture alignment: at offset 5 a
        /// 2-byte field needs 1 byte, and an 8-byte field on alignment 4 needs 3. Size 0 needs
        /// none, so a struct with maxFieldSize 0 gets no trailing padding.
        /// </summary>
        public static int GetPadding(int sizeOf, int size, int alignment)
        {
            if (size == 0) { return 0; }
            if (size < 0) { throw new ArgumentException(Resources.SizeCanNotNegative); }
            if (alignment <= 0) { throw new ArgumentOutOfRangeException(nameof(alignment)); }

            int alignmentOfField = Math.Min(size, alignment);

            int mod = sizeOf % alignmentOfField;
            if( mod == 0) { return 0; }

            return alignmentOfField - mod;
        }

        /// <summary>
        /// Reserves room in an address space without writing: address is rounded up to alignment,
        /// that start is returned, and address moves past the object's padded size. Example:
        /// address 10, alignment 4 and size 6 return 12 and leave address at 18.
        /// </summary>
        internal int AllocateObject(object o, ref int address, int alignment)
        {
            int size = SizeOf(o, out int _);

            address += GetPadding(address, alignment);
            int arenaAddress = address;
            address += size;

            return arenaAddress;
        }

        /// <summary>
        /// Works the same for a collection, sized as the sum of its elements with no gaps between
        /// them.
        /// </summary>
        internal int AllocateObject(IEnumerable collection, ref int address, int alignment)
        {
            int size = SizeOf(collection, out int _);

            address += GetPadding(address, alignment);
            int arenaAddress = address;
            address += size;

            return arenaAddress;
        }

        internal void Seek(long position, SeekOrigin origin)
        {
            _stream.Seek(position, origin);
        }

        /// <summary>
        /// Returns null when the attribute is absent, which callers treat as the default field type
        /// or as no array header.
        /// </summary>
        private static BingoFieldAttribute GetBingoFieldAttribute(FieldInfo field)
        {
            return (BingoFieldAttribute)Attribute.GetCustomAttribute(field, typeof(BingoFieldAttribute));
        }

        private static BingoArrayAttribute GetBingoArrayAttribute(FieldInfo field)
        {
            return (BingoArrayAttribute)Attribute.GetCustomAttribute(field, typeof(BingoArrayAttribute));
        }
    }
}
