/*
 * Plain mutable struct summarising one invoice; ToString prints every field, with the date in the
 * current culture's short date format.
 */
using System;

namespace Draravo.Model
{
    public struct InvoiceData
    {
        public int BookingNumber;
        public DateTime Date;
        public decimal SEKAmount;
        public string SupplierId;
        public string ExternalId;

        public override string ToString()
        {
            return $"BookingNumber: {BookingNumber} Date: {Date.ToShortDateString()} Amount: {SEKAmount} SupplierId: {SupplierId} ExternalId: {ExternalId}";
        }
    }
}
