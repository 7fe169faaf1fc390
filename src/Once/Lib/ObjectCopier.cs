using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Once.Lib
{
    public static class ObjectCopier
    {
        // Clona un objeto convirtiendolo en un flujo de bytes y 
        // luego transformandolo en un objeto nuevo. El objeto 
        // clonado debe ser serializable.
        public static T Clone<T>(T source)
        {
            // Only the declared type T is checked. A field holding a non-serializable object still
            // makes Serialize throw.
            if ( !typeof( T ).IsSerializable) 
                throw new ArgumentException( "The type must be serializable.", "source" );

            // Null returns default(T) only after the type check, so a null of a non-serializable
            // type still throws.
            if( source == null ) return default(T);

            IFormatter formatter = new BinaryFormatter( );
            Stream stream = new MemoryStream( );

            using( stream )
            {
                formatter.Serialize( stream, source );
                // Serialize leaves the stream at its end, so it must be rewound before Deserialize
                // can read.
                stream.Seek( 0, SeekOrigin.Begin );
                return (T)formatter.Deserialize( stream );
            }
        }
    }
}
