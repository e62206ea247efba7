/*
 * A serializable menu model. MenuItemSelf<T> is an observable menu entry with a header, a command,
 * a typed parameter and a list of children in which null marks a separator; two subclasses add an
 * enum value, or a property name with an order. Checking an entry clears its checked siblings
 * unless the entry is optional, so the non-optional items under one parent act like a radio group.
 * The root form of the constructor leaves the command and parameter unset, while every other entry
 * must have a header, a command and a parameter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Input;

using Microsoft.Practices.Prism.Commands;

namespace MdbHistoryBrowser.ViewModels
{
   /// <summary>
   /// Создает структурированное меню (обобщающий объект)
   /// </summary>
   [DataContract(Namespace = "http://schemas.example", Name = "EnumMenuItemSelfOf{0}{1}")]
   public class EnumMenuItemSelf<T, U> : MenuItemSelf<T> where U : struct
   {
      /// <summary>
      /// The enum value this entry stands for, stored next to the generic parameter.
      /// </summary>
      [DataMember]
      public readonly U EnumValue;

      #region Конструкторы

      public EnumMenuItemSelf(string header, U enumValue, DelegateCommand<MenuItemSelf<T>> command, T parameter,
                              bool isCheckable = true, bool isChecked = false, bool isOptional = false)
         : base(header, command, parameter, isCheckable, isChecked, isOptional)
      {
         EnumValue = enumValue;
      }
      #endregion
   }

   /// <summary>
   /// Создает структурированное меню (обобщающий объект)
   /// </summary>
   [DataContract(Namespace = "http://schemas.example", Name = "MenuItemSelfOf{0}")]
   public class MenuItemSelf<T> : Solrovan.Practices.Prism.Extender.ObservableObject
   {
      #region Поля

      private const string _isCheckedProperty = "IsChecked";

      /// <summary>
      /// Переменная, содержащая текущий статус состояния контрола
      /// </summary>
      [DataMember(Name = "IsChecked")]
      private bool _isChecked;

      /// <summary>
      /// Must be non-null for every entry made with the full constructor; the filter tree's
      /// FieldCommandHandler reads it as the field's type.
      /// </summary>
      [DataMember]
      public readonly T Parameter;

      [DataMember]
      private List<MenuItemSelf<T>> _childrens = new List<MenuItemSelf<T>>();
      #endregion

      #region Конструкторы

      /// <summary>
      /// Root-only form: the header may be null, and Command and Parameter stay unset.
      /// </summary>
      public MenuItemSelf(string header = null)
      {
         Header = header;
      }

      public MenuItemSelf(string header, DelegateCommand<MenuItemSelf<T>> command, T parameter,
                          bool isCheckable = true, bool isChecked = false, bool isOptional = false)
      {
         if (string.IsNullOrEmpty(Header = header))
            throw new ArgumentNullException("Header can not be a null or empty");

         IsCheckable = isCheckable;
         // Assigned before any parent exists, so it clears no siblings at this point.
         IsChecked = isChecked;
         IsOptional = isOptional;

         if ((Command = command) == null)
            throw new ArgumentNullException("Command can not be a null");

         if ((Parameter = parameter) == null)
            throw new ArgumentNullException("Parameter can not be a null");
      }
      #endregion

      #region Свойства

      [DataMember]
      public string Header { get; private set; }

      [DataMember]
      public bool IsOptional { get; set; }

      [DataMember]
      public bool IsCheckable { get; private set; }

      public bool IsChecked
      {
         get { return _isChecked; }
         set
         {
            if (_isChecked != value)
            {
               // Any real change runs this first. For example, with A checked and B set to true, A
               // is cleared, then B is cleared, and then B is set, leaving only B checked.
               SetIsUnChecked(true);
               _isChecked = value;
               RaisePropertyChanged(_isCheckedProperty);
            }
         }
      }

      public MenuItemSelf<T> Parent { get; private set; }

      public IEnumerable<MenuItemSelf<T>> Childrens { get { return _childrens; } }

      #endregion

      #region Методы

      public void AddSeparator()
      {
         _childrens.Add(null);
      }

      public void AddChildItem(MenuItemSelf<T> child)
      {
         // An item can belong to only one parent; Parent is set before the duplicate check runs.
         if (child.Parent != null)
            throw new ArgumentException("Link on parent item must be a null");

         child.Parent = this;

         if (_childrens.Contains(child))
            throw new ArgumentException("Child item is already added in collection");

         _childrens.Add(child);
      }

      private void SetIsUnChecked(bool updateFromParent)
      {
         // Optional items are never cleared by this walk, whether they are the target or a
         // sibling.
         if (IsOptional)
            return;


         // Only the call from IsChecked walks the siblings; the sibling calls pass false, so they
         // do not recurse.
         if (updateFromParent)
         {
            var parent = Parent;
            if (parent != null)
               foreach (var child in parent.Childrens)
               {
                  if (child != null && child.IsChecked)
                     child.SetIsUnChecked(false);
               }
         }

         _isChecked = false;
         RaisePropertyChanged(_isCheckedProperty);
      }
      #endregion

      #region ICommand interface

      public DelegateCommand<MenuItemSelf<T>> Command { get; private set; }

      public MenuItemSelf<T> CommandParameter { get; set; }
      #endregion
   }
}
