/*
 * Tests the update client's DbModel store on the SqlServerStub fixture. Each test first points the
 * "UpdateModel" connection string at the fixture's server and installs CreateFromModel, so that
 * DbModel creates a missing database from its tables. The Stored helper saves a release with one
 * attachment and then adds the attachment's chunks one SaveChanges at a time. One test reassembles
 * the chunks in position order, checks them against the stored MD5 and saves the result as the
 * attachment. The other test deletes a product's releases and checks that their attachments and
 * chunks are gone too.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using FenteDex.Tests;
using Xunit;

namespace FenteDex.Update.Client.Model.Tests
{
    /// <summary>
    /// The update client's local store (TSUS_db, schema upd) on the stand-in SQL Server, created and used
    /// the way UpdateScheduler (046) does: DropCreateDatabaseIfModelChanges, then releases, attachments
    /// and their downloaded chunks.
    /// </summary>
    public class DbModelTests : IClassFixture<SqlServerStub>
    {
        public DbModelTests(SqlServerStub server)
        {
            server.PointConnectionString("UpdateModel");
            // The initializer has to be set before any DbModel is used in these tests.
            Database.SetInitializer(new CreateFromModel<DbModel>());
        }

        /// <summary>
        /// Gives lowercase hex with no separators, so BitConverter's "AB-01" becomes "ab01".
        /// </summary>
        static string Md5(byte[] data) =>
            BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "").ToLower();

        /// <summary>
        /// The MD5 and size stored on the attachment are computed from all the chunks joined in
        /// order.
        /// </summary>
        static S001_Release Stored(Guid productId, int attachId, params byte[][] chunks)
        {
            var release = new S001_Release
            {
                S001_Id = Guid.NewGuid(), S001_ProductId = productId, S001_Version = "6.1.19", S001_Build = 19,
                S001_DeliveryDate = DateTime.Now
            };
            var attach = new S002_ReleasesAttachment
            {
                S001_Id = release.S001_Id, S002_Id = attachId, S002_Name = "setup.exe", S002_IsExecutable = true,
                S002_AttachmentMD5 = Md5(chunks.SelectMany(c => c).ToArray()), S002_CommandLine = "/S",
                S002_Size = chunks.Sum(c => c.Length)
            };
            // The attachment hangs off the release, so the first SaveChanges inserts both rows.
            release.S002_Releases_Attachments.Add(attach);
            using (var db = new DbModel())
            {
                db.S001_Releases.Add(release);
                db.SaveChanges();
                // Each chunk's position is the running end offset of the bytes saved so far.
                // Chunks of 26 and 70000 bytes get positions 26 and 70026.
                long position = 0;
                foreach (var chunk in chunks)
                {
                    position += chunk.Length;
                    attach.S003_ReleaseChuncks.Add(new S003_ReleaseChuncks { S002_Id = attachId, S003_Data = chunk, S003_Position = position });
                    db.SaveChanges();
                }
            }
            return release;
        }

        [Fact]
        public void Downloaded_chunks_are_stored_and_reassembled_into_the_attachment()
        {
            var part1 = Encoding.ASCII.GetBytes("MZ installer, first chunk;");
            // A seeded Random keeps the 70000-byte chunk the same from run to run.
            var part2 = new byte[70000];
            new Random(1).NextBytes(part2);
            var release = Stored(Guid.NewGuid(), 7, part1, part2);

            using (var db = new DbModel())
            {
                // The highest position must equal the total length, 26 + 70000 = 70026.
                var lastChunk = db.S003_ReleaseChuncks.OrderByDescending(c => c.S003_Position).FirstOrDefault(c => c.S002_Id == 7);
                Assert.Equal(part1.Length + part2.Length, lastChunk.S003_Position);

                var attach = db.S001_Releases.Single(r => r.S001_Id == release.S001_Id).S002_Releases_Attachments.Single();
                // Ordering by position puts the bytes back in their original order before the MD5
                // is checked.
                var whole = attach.S003_ReleaseChuncks.OrderBy(c => c.S003_Position).SelectMany(c => c.S003_Data).ToArray();
                Assert.Equal(attach.S002_AttachmentMD5, Md5(whole));
                attach.S002_Attachment = whole;
                db.SaveChanges();
            }

            // A new context reads the attachment from the database rather than from the copy
            // tracked in memory.
            using (var db = new DbModel())
                Assert.Equal(part1.Concat(part2), db.S002_Releases_Attachments.Single(a => a.S002_Id == 7).S002_Attachment);
        }

        [Fact]
        public void Removing_old_releases_of_a_product_removes_their_attachments_and_chunks()
        {
            var product = Guid.NewGuid();
            Stored(product, 8, new byte[] { 1, 2, 3 });

            using (var db = new DbModel())
            {
                // Only releases are removed. The assertions below require their attachments and
                // chunks to be deleted with them.
                db.S001_Releases.RemoveRange(db.S001_Releases.Where(r => r.S001_ProductId.Equals(product)));
                db.SaveChanges();
            }

            using (var db = new DbModel())
            {
                // Attachment id 8 is used only by this test, so any row left over means the delete
                // did not reach it.
                Assert.False(db.S002_Releases_Attachments.Any(a => a.S002_Id == 8));
                Assert.False(db.S003_ReleaseChuncks.Any(c => c.S002_Id == 8));
            }
        }
    }
}
