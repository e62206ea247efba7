/*
 * Exception for an element with an empty stream; the second constructor formats a resource message
 * with the element's name and DbId.
 */
using Solrovan;
using System;

namespace FZ77 {
    public class ElementStreamIsEmptyException : Exception {
        public ElementStreamIsEmptyException() {
            
        }

        public ElementStreamIsEmptyException(IMediaElem element) : base(string.Format(Properties.Resources.ElementStreamIsEmptyExceptionMessage, element.Name, element.DbId)) {
           
        }
    }
}
