using System;
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Регистр.
  /// </summary>
  [Serializable()]
  public class Register
  {
    //=== Члены класса ==========================================================

    //--- Свойства  ----------------------------------------------------------
    
    /// <summary>
    /// Тип памяти.
    /// </summary>
    public StorageType StorageType
    {
      // These types are [Serializable], so BinaryFormatter stores their private fields by name;
      // renaming or retyping a field changes the stored form. Each type also keeps a public
      // parameterless constructor and read/write properties, both of which XmlSerializer requires.
      get { return storageType; }
      set { storageType = value; }
    }

    /// <summary>
    /// Индекс переменной памяти.
    /// </summary>
    public int Index
    {
      // Index within the memory area named by StorageType. Register() leaves it 0 and StorageType
      // at the enum's zero value.
      get { return index; }
      set { index = value; }
    }

    //--- Данные  ------------------------------------------------------------

    /// <summary>
    /// Тип памяти.
    /// </summary>
    private StorageType storageType;

    /// <summary>
    /// Значение в области памяти.
    /// </summary>
    private int index;

    //=== Методы класса =========================================================
    //--- Методы  ------------------------------------------------------------

    /// <summary>
    /// Пустой конструктор.
    /// </summary>
    public Register()
    {

    }
    /// <summary>
    /// Конструктор с параметрами.
    /// </summary>
    /// <param name="storageType">Тип памяти.</param>
    /// <param name="index">Индекс значения в памяти.</param>
    public Register(StorageType storageType, Int32 index)
    {
      // Values are stored as given; Index is not checked against any range.
      this.StorageType = storageType;
      this.Index = index;
    }
  }

  /// <summary>
  /// Условия запуска действия.
  /// </summary>
  [Serializable()]
  public class Condition
  {
    //=== Данные класса =========================================================

    /// <summary>
    /// Регистр источнка.
    /// </summary>
    private Register source;
    /// <summary>
    /// Инверсия регистра источника условия.
    /// </summary>
    private Boolean inverse;
    /// <summary>
    /// Тип входящего потока.
    /// </summary>
    private ConnectionType connectionType;
    //=== Члены класса ==========================================================

    //--- Свойства -----------------------------------------------------------
    
    /// <summary>
    /// Тип входящего потока.
    /// </summary>
    public ConnectionType ConnectionType
    {
      get { return connectionType; }
      set { connectionType = value; }
    }
    

    /// <summary>
    /// Инверсия индекса входа источника события.
    /// </summary>
    public Boolean Inverse
    {
      get { return inverse; }
      set { inverse = value; }
    }

    /// <summary>
    /// Ссылка на источник события.
    /// </summary>
    public Register Source
    {
      get { return source; }
      set { source = value; }
    }

    //=== Методы класса =========================================================
    //--- Методы  ------------------------------------------------------------

    /// <summary>
    /// Пустой конструктор.
    /// </summary>
    public Condition()
    {

    }
    /// <summary>
    /// Конструктор с параметрами.
    /// </summary>
    /// <param name="source">Источник события.</param>
    /// <param name="inverse">Признак инвертированного значения.</param>
    /// <param name="connectionType">Тип входящего потока.</param>
    public Condition(Register source, Boolean inverse, ConnectionType connectionType)
    {
      // Source is stored without a null check; the empty constructor leaves it null and Inverse
      // false.
      this.Source = source;
      this.Inverse = inverse;
      ConnectionType = connectionType;
    }
  }

  /// <summary>
  /// Действие.
  /// </summary>
  [Serializable()]
  public class Action
  {
    //=== Данные класса =========================================================
    private Register destination;    //Адрес памяти для действия.

    /// <summary>
    /// Тип действия.
    /// </summary>
    private ActionType actionType;

    /// <summary>
    /// Null after the empty constructor.
    /// </summary>
    private Int32[] parameters;

    /// <summary>
    /// Тип действия.
    /// </summary>
    public ActionType ActionType
    {
      get { return actionType; }
      set { actionType = value; }
    }

    /// <summary>
    /// Адрес регистра для действия.
    /// </summary>
    public Register Destination
    {
      get { return destination; }
      set { destination = value; }
    }

    /// <summary>
    /// Массив индексов параметров.
    /// </summary>
    public Int32[] Parameters
    {
      get { return parameters; }
      set { parameters = value; }
    }
    //=== Методы  ============================================================

    /// <summary>
    /// Пустой конструктор.
    /// </summary>
    public Action()
    {

    }
    /// <summary>
    /// Конструктор с параметрами.
    /// </summary>
    /// <param name="destination">Адрес регистра для действия.</param>
    /// <param name="actionType">Тип действия.</param>
    /// <param name="parameters">Массив индексов параметров.</param>
    public Action(Register destination, ActionType actionType, Int32[] parameters)
    {
      this.Destination = destination;
      this.ActionType = actionType;
      // The array is stored by reference, not copied, so later changes by the caller show in the
      // action.
      this.Parameters = parameters;
    }
  }


  /// <summary>
  /// Класс описывает цепь сети.
  /// </summary>
  [Serializable()]
  public class Network
  {
    //=== Данные класса ==========================================================

    /// <summary>
    /// Наименование логической цепи.
    /// </summary>
    private string name;

    /// <summary>
    /// Признак видимости цепи.
    /// </summary>
    private bool isVisible;
   
    /// <summary>
    /// Список действий.
    /// </summary>
    private List<Action> actions = new List<Action>();

    /// <summary>
    /// Список условий запуска действий.
    /// </summary>
    private List<Condition> conditions = new List<Condition>();

    /// <summary>
    /// Конструктор.
    /// </summary>
    public Network()
    {

    }

    //=== Члены класса ==========================================================

    //--- Методы  ------------------------------------------------------------

    /// <summary>
    /// Создание цепи сети.
    /// </summary>
    /// <param name="name">Наименование цепи сети.</param>
    /// <param name="isVisible">Признак видимой цепи сети.</param>
    internal Network(String name, Boolean isVisible)
    {
      // Both lists start empty from their initializers; only the name and visibility come from the
      // caller.
      this.name = name;
      this.isVisible = isVisible;
    }


    /// <summary>
    /// Добавление условия.
    /// </summary>
    /// <param name="storageType">Тип памяти.</param>
    /// <param name="valueIndex">Индекс значения.</param>
    /// <param name="inverse">Признак инверсии.</param>
    /// <param name="connectionType">Режим объединения значений.</param>
    internal void AddCondition(StorageType storageType, Int32 valueIndex, 
      bool inverse, ConnectionType connectionType)
    {
      // Each call creates a new Register, so conditions never share one. Conditions keep the order
      // in which they were added.
      Conditions.Add(new Condition(new Register(storageType, valueIndex), inverse, connectionType));
    }
    //--- Методы  ------------------------------------------------------------

    /// <summary>
    /// Добавление действия.
    /// </summary>
    /// <param name="storageType">Тип памяти назначения.</param>
    /// <param name="valueIndex">Значение в памяти.</param>
    /// <param name="actionType">Тип действия.</param>
    /// <param name="parameters">Назначение параметров.</param>
    internal void AddAction(StorageType storageType, Int32 valueIndex, 
      ActionType actionType, int[] parameters)
    {
      // Same rule for actions; the parameters array is passed through as is.
      Actions.Add(new Action(new Register(storageType, valueIndex), actionType, parameters));
    }

    //--- Свойства -----------------------------------------------------------

    /// <summary>
    /// Наименование логической цепи.
    /// </summary>
    public string Name
    {
      get { return name; }
      // Null after Network(); BuildNetwork passes the chain name.
      set { name = value; }
    }

    /// <summary>
    /// Условия.
    /// </summary>
    public List<Condition> Conditions
    {
      get { return conditions; }
      // The setter replaces the whole list. After null is assigned, the next AddCondition throws
      // NullReferenceException.
      set { conditions = value; }
    }

    /// <summary>
    /// Действия.
    /// </summary>
    public List<Action> Actions
    {
      get { return actions; }
      // Same as Conditions: after null is assigned, AddAction throws.
      set { actions = value; }
    }

    /// <summary>
    /// Признак видимосии цепи.
    /// </summary>
    public bool IsVisible
    {
      // False after Network().
      get { return isVisible; }
      set { isVisible = value; }
    }
  }
}
