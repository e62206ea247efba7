/*
 * Contracts the matrix types implement: load, save and remove hooks that take either an
 * IValueContainer or an IEvent, plus status and type accessors. IMatrixEntity extends
 * IMatrixStatus with the pin list and is implemented by Matrix, MatrixPin implements
 * IDefaultItemLoadEvent, and MatrixStatus and MatrixType implement the status and type contracts.
 */
using System;
using System.Collections.Generic;
using Solrovan;
using Solrovan.Events;

namespace MatrixTypes
{
    public interface IDefaultItemLoadEvent
    {
        void Load( IValueContainer container );
    }

    public interface IDefaultItemLoadEvent2
    {
        void Load( IEvent evt );
    }

    public interface IDefaultItemRemoveEvent
    {
        void Remove( IEvent evt );
    }

    public interface IDefaultItemRemoveEvent2
    {
        void Remove( IValueContainer container );
    }

    public interface IDefaultItemSaveEvent
    {
        void Save( IValueContainer container );
    }

    public interface IDefaultItemSaveEvent2
    {
        /// <summary>
        /// Unlike IDefaultItemSaveEvent, this variant hands back a container.
        /// </summary>
        IValueContainer Save( IValueContainer container );
    }

    public interface IMatrixStatus
    {
        bool Status
        {
            get;
            set;
        }

        MatrixTypes Type
        {
            get;
            set;
        }
    }

    public interface IMatrixEntity : IMatrixStatus
    {
        List<MatrixPin> Items
        {
            get;
            set;
        }
    }

    public interface IMatrixType
    {
        MatrixTypes Type
        {
            get;
            set;
        }
    }
}
