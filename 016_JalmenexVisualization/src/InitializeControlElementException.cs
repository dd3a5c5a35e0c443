/*
 * Exception that carries the ControlElement and the property name involved when initializing a
 * control element fails; both are set once at construction and exposed read-only.
 */
using System;
using System.Runtime.Serialization;

namespace Jalmenex.Visualization
{
   [Serializable]
   class InitializeControlElementException : Exception
   {
      #region Fields

      private readonly ControlElement _element;
      private readonly String         _propertyName;

      #endregion // Fields

      #region Properties

      public ControlElement Element
      {
         get { return _element; }
      }
      public String PropertyName
      {
         get { return _propertyName; }
      }

      #endregion // Properties

      #region Constructor

      /// <summary>
      /// Stores both arguments as given; neither is checked for null.
      /// </summary>
      public InitializeControlElementException(ControlElement element, String propertyName)
      {
         _element      = element;
         _propertyName = propertyName;
      }
      /// <summary>
      /// Called by the serialization infrastructure to rebuild the exception from info and context.
      /// </summary>
      protected InitializeControlElementException(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }

      #endregion // Constructor
   };
}
