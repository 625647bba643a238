/*
 * Validates, reads and writes company information XML, using XmlSerializer on
 * CompanyInformationContainer. Validation and import are separate passes over the same file.
 * Validation pushes the document through a schema-validating reader and discards the result, while
 * import deserializes it with DTD processing prohibited. Each failure goes to the fatal error
 * reporter with its own code, so whether a call returns after an error depends on that reporter.
 */
using Draravo.ServiceLayer.Domain.Implementations;
using Draravo.ServiceLayer.Domain.Types;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using CompanyInformationObjects;
using Draravo.DataLayer.DataLayer;
using DataLayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public class CompanyXmlIoHandler : ICompanyXmlIoHandler
    {
        private readonly IFatalErrorReporter _fatalErrorReporter;

        public CompanyXmlIoHandler(IFatalErrorReporter fatalErrorReporter)
        {
            _fatalErrorReporter = fatalErrorReporter;   
        }
        
        public void ValidateCompanyInformationXmlAgainstXsd(string companyInformationXmlFullPath, string companyInformationXsdFullPath)
        { 
            var schemas = new XmlSchemaSet();
            try
            {
                // A null target namespace makes the set use the namespace declared in the schema
                // file itself.
                schemas.Add(null, companyInformationXsdFullPath);
            }
            catch (Exception ex)
            {
                _fatalErrorReporter.FatalError(12006, ex.Message, FatalErrorType.FatalErrorAndHalt);
            }
            var validationExceptionList = new List<ValidationEventArgs>();

            var settings = new XmlReaderSettings
            {
                Schemas = schemas,
                ValidationType = ValidationType.Schema,
                ValidationFlags = XmlSchemaValidationFlags.ProcessIdentityConstraints | XmlSchemaValidationFlags.ReportValidationWarnings
            };

            // Because a handler is attached, validation problems arrive here instead of being
            // thrown, so all errors are collected and reported together. Warnings, though
            // requested by ReportValidationWarnings, are dropped.
            settings.ValidationEventHandler += (sender, args) =>
            {
                if (args.Severity == XmlSeverityType.Error)
                {
                    validationExceptionList.Add(args);
                }
            };

            try
            {
                using (var streamReader = new StreamReader(companyInformationXmlFullPath))
                using (var reader = XmlReader.Create(streamReader, settings))
                {

                    var serializer = new XmlSerializer(typeof(CompanyInformationContainer));
                    // Deserializing reads the whole document through the validating reader, which
                    // is what triggers validation; the object produced is not kept.
                    serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                _fatalErrorReporter.FatalError(12007, ex.Message, FatalErrorType.FatalErrorAndHalt);
            }
            // Errors are joined one per line, e.g. two errors give "first\nsecond\n", and reported
            // with the same code as a read failure.
            if (validationExceptionList.Count > 0)
            {
                var errorMessage = "";
                foreach (var error in validationExceptionList)
                {
                    errorMessage += error.Message + "\n";
                }
                _fatalErrorReporter.FatalError(12007, errorMessage, FatalErrorType.FatalErrorAndHalt);
            }
        }


        /// <summary>
        /// The argument is a file path. DtdProcessing.Prohibit makes a document with a DOCTYPE fail
        /// with an exception, and the null XmlResolver keeps external resources from being fetched.
        /// </summary>
        public CompanyInformationContainer ImportCompanyInformationFromXML(string companyInformationXML)
        {
            CompanyInformationContainer companyInformationContainer = null;

            StreamReader streamReader = null;
            XmlReader reader = null;
            try
            {
                streamReader = new StreamReader(companyInformationXML);

                var serializer = new XmlSerializer(typeof(CompanyInformationContainer));

                reader = new XmlTextReader(streamReader) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };

                companyInformationContainer = (CompanyInformationContainer)serializer.Deserialize(reader);

            }
            catch (Exception ex)
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader.Dispose();
                }
                _fatalErrorReporter.FatalError(12007, ex.Message,
                    FatalErrorType.DataAccessLayerException);
            }

            // On success this is the only close. If the catch ran and the reporter returned, the
            // readers are closed a second time here.
            if (reader != null)
            {
                reader.Close();
            }
            if (streamReader != null)
            {
                streamReader.Close();
                streamReader.Dispose();
            }

            // A null result means deserialization failed and the reporter returned, so the caller
            // gets InvalidDataException instead of a null container.
            if(companyInformationContainer == null)
                throw new InvalidDataException();

            return companyInformationContainer;
        }

       
        /// <summary>
        /// new StreamWriter(path) creates or overwrites the file. Serialization errors are caught
        /// inside the stream overload with code 12009, so this catch handles failures to open the
        /// file, reported with 12008.
        /// </summary>
        public void ExportCompanyInformationToXML(CompanyInformationContainer objectToSerialize, string outputFileName)
        {
            StreamWriter outputStream = null;
            try
            {
                outputStream = new StreamWriter(outputFileName);
                ExportCompanyInformationToXML(objectToSerialize, outputStream);
            }
            catch (Exception ex)
            {
                if (outputStream != null)
                {
                    outputStream.Close();
                }
                _fatalErrorReporter.FatalError(12008, ex.Message, FatalErrorType.DataAccessLayerException);
            }

            if (outputStream != null)
            {
                outputStream.Close();
            }
        }


        /// <summary>
        /// The writer is left open; closing it is up to the caller.
        /// </summary>
        public void ExportCompanyInformationToXML(CompanyInformationContainer objectToSerialize, StreamWriter outputStream)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(CompanyInformationContainer));
                serializer.Serialize(outputStream, objectToSerialize);
            }
            catch (Exception ex)
            {
                _fatalErrorReporter.FatalError(12009, ex.Message, FatalErrorType.DataAccessLayerException);
            }
        }
    }
}
