using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Окно процесса программирования прибора.
  /// </summary>
  public class ProgrammingForm : Form
  {
    #region Данные и свойства класса
    /// <summary>
    /// Описание прибора.
    /// </summary>
    private Jalmenex.ProgrammableRelay.DeviceDescription deviceDescription;
    /// <summary>
    /// Ссылка на прибор.
    /// </summary>
    private Device device;
   
    /// <summary>
    /// Файловый поток с образом программы.
    /// </summary>
    private Stream stream = null;

    #endregion

    #region Вложенные элементы формы
    /// <summary>
    /// Контейнер компонентов формы.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Кнопка отмены.
    /// </summary>
    private Button buttonCancel;
    /// <summary>
    /// Индикатор прогресса работы.
    /// </summary>
    internal ProgressBar progressProgramming;
    /// <summary>
    /// Фоновый процесс программирования.
    /// </summary>
    private System.ComponentModel.BackgroundWorker threadProgramming;
    #endregion
    #region Методы класса
    /// <summary>
    /// Удаление неуправляемых ресурсов.
    /// </summary>
    /// <param name="disposing">Признак совместного удаления неуправляемых и управляемых ресурсов.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Инициализация элементов управления формой.
    /// </summary>
    private void InitializeComponent()
    {
      this.progressProgramming = new System.Windows.Forms.ProgressBar();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.threadProgramming = new System.ComponentModel.BackgroundWorker();
      this.SuspendLayout();
      // 
      // progressProgramming
      // 
      this.progressProgramming.Location = new System.Drawing.Point(13, 17);
      this.progressProgramming.Name = "progressProgramming";
      this.progressProgramming.Size = new System.Drawing.Size(333, 17);
      this.progressProgramming.Step = 1;
      this.progressProgramming.TabIndex = 0;
      // 
      // buttonCancel
      // 
      this.buttonCancel.Location = new System.Drawing.Point(352, 13);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 1;
      this.buttonCancel.Text = "Отмена";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.OnCancel);
      // 
      // threadProgramming
      // 
      this.threadProgramming.WorkerReportsProgress = true;
      this.threadProgramming.WorkerSupportsCancellation = true;
      this.threadProgramming.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ThreadIO);
      this.threadProgramming.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnProgressChanged);
      this.threadProgramming.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnEndThread);
      // 
      // ProgrammingForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(435, 48);
      this.ControlBox = false;
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.progressProgramming);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "ProgrammingForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Программирование прибора";
      this.Load += new System.EventHandler(this.OnLoad);
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Конструктор, инициализируем данные.
    /// </summary>
    /// <param name="deviceDescription">Описание прибора.</param>
    /// <param name="device">Прибор.</param>
    /// <param name="stream">Поток с образом программы.</param>
    public ProgrammingForm(Jalmenex.ProgrammableRelay.DeviceDescription deviceDescription,
      Device device, Stream stream)
    {
      this.InitializeComponent();

      this.deviceDescription = deviceDescription;
      this.device = device;
      this.stream = stream;
    }

    /// <summary>
    /// Обработка события загрузки формы.
    /// </summary>
    /// <param name="sender">Объект.</param>
    /// <param name="e">Аргументы.</param>
    private void OnLoad(object sender, EventArgs e)
    {
      threadProgramming.RunWorkerAsync(this);
    }

    /// <summary>
    /// Обработка события нажатия кнопки Отмена.
    /// </summary>
    /// <param name="sender">Объект.</param>
    /// <param name="e">Аргументы.</param>
    private void OnCancel(object sender, EventArgs e)
    {
      // CancelAsync only raises CancellationPending. ThreadIO checks it after each packet, so the
      // packet in progress still completes.
      if (threadProgramming.IsBusy)
      {
        threadProgramming.CancelAsync(); //Запрос остановки фоновой операции.
      }
    }

    /// <summary>
    /// Выполнение фонового процесса для загрузки.
    /// </summary>
    /// <param name="sender">Объект.</param>
    /// <param name="e">Аргументы.</param>
    private void ThreadIO(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      System.ComponentModel.BackgroundWorker worker = sender
        as System.ComponentModel.BackgroundWorker;

      List<byte> inputBuffer = new List<byte>();

      try
      {
        //Обработка выполняется внутри фонового процесса.

        device.OpenPort();
        //Выполжняем команду на начало загрузки программмы.
        device.SendLoadCmd();

        // The image is a run of records: a little-endian UInt32 length followed by that many
        // bytes. ReadUInt32 throwing EndOfStreamException at the end is the normal exit; ReadBytes
        // returns a shorter array instead of throwing.
        BinaryReader reader = new BinaryReader(stream);
        // Progress is reported after each accepted packet as position * 100 / length; 512 of 2048
        // bytes gives 25, within the bar's default 0 to 100 range.
        do
        {
          UInt32 length = reader.ReadUInt32();

          List<Byte> temp = new List<Byte>(reader.ReadBytes((Int32)length));
          //Преобразуем код команды или пакет в ASCII-представление.
          List<Byte> outputBuffer = new List<byte>();
          Device.EncodeToJalmenex(temp, outputBuffer);
          //Добавляем символ перевода строки.
          outputBuffer.Add(0x0A);

          // Up to three sends per packet. A single byte equal to 85 accepts it. A reply of exactly
          // four bytes always aborts; any other reply retries.
          for (Int32 countTry = 0; countTry < 3; countTry++)
          {
            device.Transmit(outputBuffer, inputBuffer, 85);
            //Команда подтверждена.
            if (inputBuffer.Count == 1)
            {
              if (inputBuffer[0] == 85)
                break;
            }
            else if (inputBuffer.Count == 4)
            {
              // The four bytes hold two big-endian UInt16 values, the device id and then the
              // loader version. Each pair is reversed for BitConverter on little-endian hardware.
              Byte[] buffer = inputBuffer.ToArray();
              Array.Reverse(buffer, 0, 2);
              Array.Reverse(buffer, 2, 2);
              UInt16 DeviceVersion = BitConverter.ToUInt16(buffer, 0);
              UInt16 LoaderVersion = BitConverter.ToUInt16(buffer, 2);
             

              // If both ids match, the four-byte reply is reported as a packet checksum error.
              if (deviceDescription.LoaderDeviceVersion != DeviceVersion)
                throw new Exception(String.Format("Не совпадают идентификаторы прошивок!\n\nИдентификатор прошивки подключенного прибора: 0x{0:X}\nИдентификатор загружаемой прошивки: 0x{1:X}", 
                  DeviceVersion, deviceDescription.LoaderDeviceVersion));
              else if (deviceDescription.LoaderVersion != LoaderVersion)
                throw new Exception(String.Format("Прошивки не совместимы!\n\nИдентификатор прошивки подключенного прибора: 0x{0:X}\nИдентификатор загружаемой прошивки: 0x{1:X}",
                  LoaderVersion, deviceDescription.LoaderVersion));
              else
                throw new Exception("Неправильная контрольная сумма пакета!");
            }
            // A third failed try ends the whole load.
            if (countTry == 2)
              throw new Exception("Не удалось прошить прибор!");
          }
          //Прогресс выполнения операции записи.
          worker.ReportProgress((Int32)(reader.BaseStream.Position * 100.0 / reader.BaseStream.Length));
        }
        while (!worker.CancellationPending);

        //Загрузка отменена пользователем.
        e.Cancel = true;
        // The finally block still closes the port on this return.
        return;
      }
      catch (EndOfStreamException)
      {
        //Мы дошли до конца файлового потока.
      }
      finally
      {
        // Runs on every exit, so the port is closed after success, cancellation and errors alike.
        // Exceptions other than EndOfStreamException reach OnEndThread as e.Error.
        device.ClosePort();
      }
    }

    /// <summary>
    /// Обработка события для изменения прогресса выполнения фоновой операции 
    /// </summary>
    /// <param name="sender">Объект.</param>
    /// <param name="e">Аргументы.</param>
    private void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
      // Raised on the thread that started the worker, so the bar is updated directly.
      progressProgramming.Value = e.ProgressPercentage;
    }

    /// <summary>
    /// Обработка события завершения фоновой операции.
    /// </summary>
    /// <param name="sender">Объект.</param>
    /// <param name="e">Аргументы.</param>
    private void OnEndThread(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
      // The form closes in every outcome. Only errors are shown to the user; a cancellation is
      // only traced.
      if (e.Error != null)
      {
        MessageBox.Show(e.Error.Message, Jalmenex.ProgrammedRelay.Properties.Resources.TitleFrame,
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      else if (e.Cancelled)
      {
          Trace.WriteLine("Операция отменена.");
      }
      this.Close();
    } 
    #endregion
  }
}
