<?xml version="1.0" encoding="utf-8"?>
<!-- The episodes table: one row per episode; movielink is the id of the movie that holds it. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/">
    <NewDataSet>
      <xsl:for-each select="movies/movie/episodes/episode">
        <episodes>
          <id><xsl:value-of select="id"/></id>
          <title><xsl:value-of select="title"/></title>
          <runtime><xsl:value-of select="runtime"/></runtime>
          <firstairdate><xsl:value-of select="firstairdate"/></firstairdate>
          <movielink><xsl:value-of select="../../id"/></movielink>
        </episodes>
      </xsl:for-each>
    </NewDataSet>
  </xsl:template>
</xsl:stylesheet>
