/*
 * Describes one addressable input/output point (name, register and bit address strings,
 * description) that can be chained into a singly linked list through NextAddress and walked with
 * Exist or FindAll. Generation expands a template point into a list of concrete points according
 * to the storage type. It reads AddressRegister and AddressBit as decimal or 0x hex and writes
 * them back as 0xXXXX. The Name and Description setters raise NameChanged and DescriptionChanged.
 * Only index and _variableId are serialized; every other field is marked NonSerialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.ProgrammableRelay
{
	[Serializable]
	public sealed class AddressOutside
	{ 
		/// <summary>
		/// Amount added to the parsed register address for each point Generation makes for Input or
		/// Output storage; StepBit does the same for the bit address.
		/// </summary>
		[NonSerialized] private int stepRegister = 1;
		[NonSerialized] private int stepBit = 1;
		[NonSerialized] private string name;
		[NonSerialized] private string addressRegister;
		[NonSerialized] private string functionModbus;
		[NonSerialized] private string addressBit;
		[NonSerialized] private string description;
		private int index;
		/// <summary>
		/// Link to the following point; Exist and FindAll stop at the first null link.
		/// </summary>
		[NonSerialized] private AddressOutside next;
		[NonSerialized] private int count;
		/// <summary>
		/// When zero or more, Generation appends beginIndex + i + 1 to each generated name; when
		/// negative, the name is copied unchanged.
		/// </summary>
		[NonSerialized] private int beginIndex;
		private Guid _variableId;

		[Browsable(false)]
		public Guid VariableId { get { return _variableId; } set { _variableId = value; } } 

		[Browsable(false)]
		public int StepBit { get { return stepBit; } set { stepBit = value; } }

		[Browsable(false)]
		public int BeginIndex { get { return beginIndex; } set { beginIndex = value; } }

		[Browsable(false)]
		[DefaultValue(1)]
		public int StepRegister { get { return stepRegister; } set { stepRegister = value; } }

        [Browsable(false)]
        public int Count { get { return count; } set { count = value; } }

		[Browsable(false)]
		public AddressOutside NextAddress { get { return next; } set { next = value; } }

		[Browsable(false)]
		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		[MyDisplayName("String14")]
		public string Name
		{
			// Treats the stored name as a resource key: returns the localized string when one
			// exists, otherwise the raw name; null or empty is returned as is.
			get { return !string.IsNullOrEmpty(name) ? Properties.Resources.ResourceManager.GetString(name) ?? name : name; }
			set
			{
				name = value;
                NameChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[MyDisplayName("String11"), ReadOnly(true)]
		public string AddressRegister
		{
			get { return addressRegister; }
			set { addressRegister = value; }
		}

		[MyDisplayName("String12"), ReadOnly(true)]
		public string AddressBit
		{
			get { return addressBit; }
			set { addressBit = value; }
		}

		[MyDisplayName("String13")]
		public string Description
		{
			get { return description; }
			set
			{
				description = value;
                DescriptionChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public AddressOutside()
		{
		}

		public AddressOutside(int index): this(index, string.Empty)
		{
		}

		public AddressOutside(int index, string name)
		{
			this.index = index;
			this.name = name;
		}

        public event EventHandler NameChanged;
		public event EventHandler DescriptionChanged;

		/// <summary>Содержится ли какой-либо элемент в списке.</summary>
		/// <param name="source">Список.</param>
		/// <param name="finded">Элемент для поиска.</param>
		/// <returns>Да/Нет.</returns> 
		public static bool Exist(AddressOutside source, AddressOutside finded)
		{
			// Compares by reference, not by content, walking from source until the chain ends.
			for (; source != null; source = source.NextAddress)
            {
				if (source == finded)
                {
					return true;
                }
            }

            return false;
		}

		/// <summary>Перебор всех значений списка.</summary>
		/// <param name="source">Список.</param>
		/// <returns>Значения.</returns>
		public static IEnumerable<AddressOutside> FindAll(AddressOutside source)
        {
			// Lazy: nodes are yielded as the caller enumerates, so a link changed mid-enumeration
			// affects what comes next.
			while (source != null)
            {
				yield return source;
				source = source.NextAddress;
            }
        }

		/// <summary>Преобразовать шестандиретричные и десятичное число в число.</summary>
		/// <param name="value">Шестандиретричное или десятичное число.</param>
		/// <returns>Десятичное число или -1 при неверном формате строки.</returns>
		/// <exception cref="OverflowException">Значение выходит за пределы диапазона в объекте <see cref="Type"/> <see cref="T:System.Int32"/>.</exception>
		private static int ParseToInt32(string value)
		{
			var Style = NumberStyles.Integer;
			// The 0x prefix is searched anywhere and case-insensitively, and everything up to and
			// including it is dropped; e.g. "0X00A0" parses as hex to 160, "12" as decimal to 12,
			// and "zz" gives -1; value must not be null because IndexOf is called on it.
			var StartIndex = value.IndexOf("0x", 0, StringComparison.OrdinalIgnoreCase);

			if (StartIndex >= 0)
			{
				Style = NumberStyles.HexNumber;
				value = value.Substring(StartIndex + "0x".Length);
			}

			try
			{
				return int.Parse(value, Style, CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				return -1;
			}
		}

		/// <summary>Генерирование адресов.</summary>
		/// <param name="count">Кол-во.</param>
		/// <param name="collection">Список результата генерирования.</param>
		/// <param name="typeStorage">Тип хранилища входов/выходов модуля расширения.</param>
		public void Generation(int count, IList<AddressOutside> collection, StorageType typeStorage)
		{
			switch (typeStorage)
			{
				case StorageType.Output:
				case StorageType.Input:
					// A -1 from ParseToInt32 means that address is left unset on every generated
					// point.
					var AddressRegisterAsInt = ParseToInt32(AddressRegister);
					var AddressBitAsInt = ParseToInt32(AddressBit);

					for (var i = 0;i < count; i++)
					{
						AddressOutside Address;

						if (beginIndex >= 0)
                        {
							// e.g. Name "DI", beginIndex 0 and count 3 yield "DI 1", "DI 2", "DI
							// 3"; the Name getter supplies the localized text.
							Address = new AddressOutside(collection.Count - 1, string.Format("{0} {1}", Name, beginIndex + i + 1));
                        }
						else
                        {
							Address = new AddressOutside(collection.Count - 1, Name);
                        }

						if (AddressRegisterAsInt >= 0)
						{
							// e.g. register "0x0100" with StepRegister 2 gives 0x0100, 0x0102,
							// 0x0104 for three points.
							Address.AddressRegister = string.Format("0x{0:X4}", AddressRegisterAsInt);
							AddressRegisterAsInt += StepRegister;
						}

						if (AddressBitAsInt >= 0)
						{
							Address.AddressBit = string.Format("0x{0:X4}", AddressBitAsInt);
							AddressBitAsInt += StepBit;
						}

                        collection.Add(Address);
					}

					break;
				case StorageType.NetInput:
				case StorageType.NetOutput:
					// Network points advance the register by 1 and the bit address by a 16-bit
					// span per point, ignoring StepRegister, StepBit, Name and beginIndex.
					AddressRegisterAsInt = ParseToInt32(AddressRegister);
					AddressBitAsInt = ParseToInt32(AddressBit);

					for (var i = 0; i < count; i++)
					{
						// e.g. bit "0x0020" gives "0x0020 - 0x002F" for the first point and
						// "0x0030 - 0x003F" for the next; each point's index is the loop counter.
						var Address = new AddressOutside(i)
						{
							AddressRegister = string.Format("0x{0:X4}", AddressRegisterAsInt),
							AddressBit = string.Format("0x{0:X4} - 0x{1:X4}", AddressBitAsInt, AddressBitAsInt + 15)
						};

						collection.Add(Address);

						AddressRegisterAsInt++;
						AddressBitAsInt += 16;
					}

					break;
				case StorageType.Clock:
				case StorageType.Lora:
					// Clock and Lora add this same instance once, regardless of count.
					collection.Add(this);
					break;
				// These storage types add no points to the collection.
				case StorageType.Retain:
				case StorageType.Temporal:
				case StorageType.Constant:
					break;
			}
		}

		public override string ToString()
		{
			// Uses the raw fields, so unlike Name no localization applies.
			return string.Format("[{0}; {1}]", addressRegister, addressBit);
		}
	}
}
