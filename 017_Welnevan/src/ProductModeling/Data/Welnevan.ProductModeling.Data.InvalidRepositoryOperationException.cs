/*
 * Exception for an operation that a repository type rejects. It keeps the repository type and
 * operation name and builds "Operation X is invalid for Y!" from the type's Name, so a null type
 * throws during construction.
 */
using System;

namespace Welnevan.ProductModeling.Data
{
    public class InvalidRepositoryOperationException : InvalidOperationException
    {
        public Type RepositoryType { get; }
        public string OperationName { get; }

        public InvalidRepositoryOperationException(Type repositoryType, string operationName)
            : base("Operation " + operationName + " is invalid for " + repositoryType.Name + "!")
        {
            RepositoryType = repositoryType;
            OperationName = operationName;
        }
    }
}
